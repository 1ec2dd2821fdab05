/*
 * Unit tests for the alert and action models. One group builds an alert row in an in-memory
 * DataTable and checks that OrionAlertBase loads it and turns it back into a property map. Others
 * round-trip condition shelves through XML strings and read legacy alert definitions with
 * XmlSerializer. The rest send migration results, action definitions, results and contexts through
 * the DataContractSerializer helpers of DiscoveredObjectTreeTests, and check action properties for
 * duplicates, lookups and text form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ValteMex.Orion.Core.Models.Actions;
using ValteMex.Orion.Core.Models.Actions.Contexts;
using ValteMex.Orion.Core.Models.Alerting;
using Xunit;

namespace ValteMex.Orion.Core.Models.Tests
{
    public class AlertsAndActionsTests
    {
        /// <summary>
        /// A fixed reference GUID, so the loaded AlertRefID and the property map can both be
        /// compared with it.
        /// </summary>
        private static readonly Guid RefId = new Guid("5a1d2c43-7e0b-4f4e-9d7a-3c2b1a0f9e8d");

        /// <summary>
        /// Builds a one-row reader that already stands on its row. withUri adds a Uri column, so
        /// the loader can be tested with and without it; reset is stored as given in the Reset
        /// column.
        /// </summary>
        private static IDataReader AlertReader(bool withUri, string reset)
        {
            var table = new DataTable();
            // Each entry has the form name:type with a short System type name; for example
            // Frequency:Int64 adds a column Frequency of type System.Int64.
            foreach (var column in new[] { "AlertID:Int32", "AlertRefID:Guid", "Name:String", "Description:String", "ObjectType:String", "Enabled:Boolean",
                "Frequency:Int64", "Trigger:String", "TriggerSustained:Int64", "Reset:String", "ResetSustained:Int64", "Suppression:String",
                "NotifyEnabled:Boolean", "NotificationSettings:String" }.Concat(withUri ? new[] { "Uri:String" } : new string[0]))
            {
                var parts = column.Split(':');
                // Type.GetType resolves these names without an assembly name because they are all
                // core library types.
                table.Columns.Add(parts[0], Type.GetType("System." + parts[1]));
            }
            // Trigger holds the XML of a condition shelve; the test later reads its Configuration
            // back from the loaded alert.
            var trigger = new AlertConditionShelve { ConditionTypeID = "Core.Dynamic", ObjectType = "Node", Configuration = "<status>down</status>" }.ToXmlString();
            // The values follow the column order above: ID 42, the durations as longs of seconds
            // (60, 120, 30), an empty Suppression and DBNull for NotificationSettings.
            var values = new List<object> { 42, RefId, "Node down", "A node stopped answering", "Node", true, 60L, trigger, 120L, reset, 30L, string.Empty, true, DBNull.Value };
            if (withUri)
                values.Add("swis://orion/Orion/Orion.AlertConfigurations/AlertID=42");
            table.Rows.Add(values.ToArray());
            var reader = table.CreateDataReader();
            // Read moves onto the only row, so the loader can read columns without advancing the
            // reader.
            reader.Read();
            return reader;
        }

        [Fact]
        public void OrionAlertBase_LoadsFromReaderAndGivesPropertiesBack()
        {
            var alert = OrionAlertBase.FromReader(AlertReader(true, string.Empty));

            Assert.Equal(42, alert.AlertID);
            Assert.Equal(RefId, alert.AlertRefID);
            Assert.Equal(new[] { "Node down", "A node stopped answering", "Node", "swis://orion/Orion/Orion.AlertConfigurations/AlertID=42" },
                new[] { alert.Name, alert.Description, alert.ObjectType, alert.Uri });
            Assert.True(alert.Enabled);
            // The three durations come back as TimeSpans; the 60L stored in the row is expected as
            // 60 seconds.
            Assert.Equal(new[] { 60, 120, 30 }, new[] { alert.Frequency, alert.TriggerSustained, alert.ResetSustained }.Select(t => (int)t.TotalSeconds));
            Assert.Equal("<status>down</status>", alert.Trigger.Configuration);
            // An empty Reset string and an empty Suppression string are both expected to load as
            // null conditions.
            Assert.Null(alert.Reset);
            Assert.Null(alert.Suppression);
            Assert.True(alert.NotificationSetting.Enabled);
            // DBNull settings are expected to load as null, while NotifyEnabled still sets
            // Enabled.
            Assert.Null(alert.NotificationSetting.Settings);

            // GetProperties is expected to turn the alert back into column values: TimeSpans as
            // longs of seconds, conditions as XML strings and missing conditions as null.
            var properties = alert.GetProperties();

            Assert.Equal(60L, properties["Frequency"]);
            Assert.Equal(120L, properties["TriggerSustained"]);
            // Trigger comes out as XML, so it is parsed back to compare its condition type.
            Assert.Equal("Core.Dynamic", AlertConditionShelve.FromXmlString((string)properties["Trigger"]).ConditionTypeID);
            Assert.Null(properties["Reset"]);
            Assert.Null(properties["Suppression"]);
            Assert.Equal(RefId, properties["AlertRefID"]);
        }

        [Fact]
        public void OrionAlertBase_ReadsUriOnlyWhenTheColumnIsThere()
        {
            // A non-empty Reset this time, so the loaded alert has to carry a Reset condition.
            var reset = new AlertConditionShelve { ConditionTypeID = "Core.Dynamic", ObjectType = "Node", Configuration = "<status>up</status>" }.ToXmlString();

            var alert = OrionAlertBase.FromReader(AlertReader(false, reset));

            // Without the Uri column, the loader is expected to leave Uri null rather than fail.
            Assert.Null(alert.Uri);
            Assert.Equal("<status>up</status>", alert.Reset.Configuration);
            // The Reset property is expected to equal the input XML string exactly.
            Assert.Equal(reset, alert.GetProperties()["Reset"]);
            // A null reader is expected to throw ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => OrionAlertBase.FromReader(null));
        }

        [Fact]
        public void AlertConditionShelve_RoundTripsThroughXmlString()
        {
            // The configuration contains & and <, so the round trip has to escape and then restore
            // XML text.
            var shelve = new AlertConditionShelve { ConditionTypeID = "Core.Sql", ObjectType = "Interface", Configuration = "Status = 2 & <x>" };

            var read = AlertConditionShelve.FromXmlString(shelve.ToXmlString());

            Assert.Equal(new[] { "Core.Sql", "Interface", "Status = 2 & <x>" }, new[] { read.ConditionTypeID, read.ObjectType, read.Configuration });
            // An empty string is expected to give null instead of throwing.
            Assert.Null(AlertConditionShelve.FromXmlString(string.Empty));
        }

        /// <summary>
        /// The legacy definitions use attributes, mixed-case booleans (TRUE, True, false, False),
        /// durations as strings of seconds and an escaped &gt;. The second definition gives only an
        /// ID, a name and an interval, and the third action has no TriggerAction attribute.
        /// </summary>
        private const string OldDefinitions = @"<AlertDefinitions>
  <AlertDefinition AlertDefID='1f0c' AlertName='High CPU' AlertDescription='CPU over 90' Enabled='TRUE' ObjectType='Node'
      TriggerQuery='CPULoad &gt; 90' TriggerSustained='300' ResetSustained='60' ExecuteInterval='120' NotifyEnabled='False'>
    <AlertActions>
      <AlertAction ActionDefID='a1' AlertDefID='1f0c' TriggerAction='True' ActionType='EMAIL' Title='Mail admin' SortOrder='1' Parameter1='admin@example.com' />
      <AlertAction ActionDefID='a2' AlertDefID='1f0c' TriggerAction='false' ActionType='LOG' Title='Log reset' SortOrder='2' />
      <AlertAction ActionDefID='a3' AlertDefID='1f0c' ActionType='PAGE' Title='Page on call' SortOrder='3' />
    </AlertActions>
  </AlertDefinition>
  <AlertDefinition AlertDefID='2e0d' AlertName='Node down' ExecuteInterval='60' />
</AlertDefinitions>";

        [Fact]
        public void OldAlertDefinitions_ReadWithXmlSerializer()
        {
            var list = (AlertDefinitionOldList)new XmlSerializer(typeof(AlertDefinitionOldList)).Deserialize(new StringReader(OldDefinitions));

            Assert.Equal(2, list.AlertDefinition.Length);
            var cpu = list.AlertDefinition[0];
            // The &gt; in the attribute has to come back as >.
            Assert.Equal(new[] { "1f0c", "High CPU", "CPU over 90", "Node", "CPULoad > 90" }, new[] { cpu.AlertDefID, cpu.AlertName, cpu.AlertDescription, cpu.ObjectType, cpu.TriggerQuery });
            // TRUE and False are expected to parse regardless of case.
            Assert.True(cpu.EnabledBool);
            Assert.False(cpu.NotifyEnabledBool);
            // The strings are read as TimeSpans of seconds: ExecuteInterval 120, TriggerSustained
            // 300, ResetSustained 60.
            Assert.Equal(new[] { 120, 300, 60 }, new[] { cpu.ExecuteIntervalTimeSpan, cpu.TriggerSustainedTimeSpan, cpu.ResetSustainedTimeSpan }.Select(t => (int)t.TotalSeconds));
            // True reads as true and false as false; the third action, which has no attribute, is
            // expected to read as true.
            Assert.Equal(new[] { true, false, true }, cpu.AlertActions.AlertAction.Select(a => a.TriggerActionBool));
            Assert.Equal("admin@example.com", cpu.AlertActions.AlertAction[0].Parameter1);
            Assert.Equal(2, cpu.AlertActions.AlertAction[1].SortOrder);
            var down = list.AlertDefinition[1];
            // The second definition has no Enabled or NotifyEnabled attributes and both are
            // expected to default to true; with no AlertActions element, that member stays null.
            Assert.True(down.EnabledBool);
            Assert.True(down.NotifyEnabledBool);
            Assert.Null(down.AlertActions);
        }

        /// <summary>
        /// Writes the graph and reads it back with a plain DataContractSerializer and no known
        /// types, using the helpers of the tree tests.
        /// </summary>
        private static T RoundTrip<T>(T graph)
        {
            return DiscoveredObjectTreeTests.Deserialize<T>(DiscoveredObjectTreeTests.Serialize(graph));
        }

        [Fact]
        public void AlertMigrationResult_SurvivesDataContractSerializer()
        {
            var result = new AlertMigrationResult { OldAlertDefinitionIdGuid = "1f0c", OldAlertName = "High CPU", NewAlertId = 7,
                Messages = new[] { new AlertMigrationMessage(AlertMigrationMessage.MsgC1QConditionMigratedAsSQL, AlertMigrationCode.Success) } };

            var read = RoundTrip(result);

            Assert.Equal(7, read.NewAlertId);
            Assert.Equal("High CPU", read.OldAlertName);
            // Single also fails if the message array was lost or came back with more than one
            // entry.
            Assert.Equal(AlertMigrationMessage.MsgC1QConditionMigratedAsSQL, Assert.Single(read.Messages).Messsage);
        }

        [Fact]
        public void ActionProperties_AddIndexAndDescribe()
        {
            var properties = new ActionProperties();
            properties.Add("To", "admin@example.com");
            properties.Add(new ActionProperty("Subject", "Node down"));

            // A second Add under the same name is expected to throw ArgumentException with exactly
            // this message.
            Assert.Equal("Property: To already added", Assert.Throws<ArgumentException>(() => properties.Add("To", "other@example.com")).Message);
            Assert.Equal("Node down", properties["Subject"].PropertyValue);
            // The indexer and GetPropertyValue are expected to give null for a missing name
            // instead of throwing.
            Assert.Null(properties["Body"]);
            Assert.Equal("admin@example.com", properties.GetPropertyValue("To"));
            Assert.Null(properties.GetPropertyValue("Body"));
            Assert.True(properties.ContainsKey("Subject"));
            // ToString is expected to list the entries in insertion order as name : value followed
            // by a comma, including after the last one.
            Assert.Equal("To : admin@example.com, Subject : Node down, ", properties.ToString());
        }

        [Fact]
        public void ActionDefinitionAndResult_SurviveDataContractSerializer()
        {
            var definition = new ActionDefinition { ID = 3, ActionTypeID = "Email", Title = "Mail admin", Description = "Sends a mail", Enabled = true, Order = 2 };
            definition.Properties.Add("To", "admin@example.com");

            var read = RoundTrip(definition);

            Assert.Equal("admin@example.com", read.Properties.GetPropertyValue("To"));
            // The expected text writes Enabled as True and ends with a space.
            Assert.Equal("ID: 3, ActionType: Email, Title: Mail admin, Description: Sends a mail, Enabled: True, Order: 2 ", read.ToString());
            // A new ActionResult keeps status Unknown; only the error message is set here.
            Assert.Equal("Status: Unknown, Error message: timeout", RoundTrip(new ActionResult { ErrorMessage = "timeout" }).ToString());
        }

        [Fact]
        public void ActionContexts_TravelAsTheBaseType()
        {
            var alerting = new AlertingActionContext { EntityType = "Orion.Nodes", EntityUri = "swis://orion/Orion/Orion.Nodes/NodeID=1" };
            alerting.AlertContext.AlertName = "Node down";
            var reporting = new ReportingActionContext { AccountID = "admin", WebsiteID = 1,
                UrlsGroupedByLeftPart = new Dictionary<string, List<string>> { { "http://orion", new List<string> { "/report/1" } } } };

            // No known types are passed, so the derived contexts have to be resolved by the models
            // themselves; IsType also checks that the exact derived class came back.
            var readAlerting = Assert.IsType<AlertingActionContext>(RoundTrip<ActionContextBase>(alerting));
            var readReporting = Assert.IsType<ReportingActionContext>(RoundTrip<ActionContextBase>(reporting));

            // EnviromentType is never set by the test, so it is expected to follow from the
            // context class.
            Assert.Equal(ActionEnviromentType.Alerting, readAlerting.EnviromentType);
            Assert.Equal("Node down", readAlerting.AlertContext.AlertName);
            Assert.Equal("swis://orion/Orion/Orion.Nodes/NodeID=1", readAlerting.EntityUri);
            // The two context classes are expected to format ToString differently: alerting shows
            // the execution mode, reporting the account.
            Assert.Equal("EnviromentType: Alerting, ExecutionMode: Unknown", readAlerting.ToString());
            Assert.Equal(ActionEnviromentType.Reporting, readReporting.EnviromentType);
            // The dictionary of URL lists has to survive with its key and first entry intact.
            Assert.Equal("/report/1", readReporting.UrlsGroupedByLeftPart["http://orion"][0]);
            Assert.Equal("EnviromentType: Reporting, for Account admin", readReporting.ToString());
        }
    }
}
