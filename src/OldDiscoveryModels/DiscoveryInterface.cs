using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using RES = ValteMex.Orion.Core.Strings.Resources;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
	/// <summary>
	/// Discorvered interface information
	/// </summary>
	[Serializable]
	public class DiscoveryInterface
	{
		/// <summary>
		/// ID of discovered interface
		/// </summary>
		[DataMember]
		public int InterfaceID { get; private set; }

		/// <summary>
		/// Interface type - number code reserved for Interface type in IF-MIB::ifTable::ifType
		/// </summary>
		[DataMember]
		public int InterfaceType { get; private set; }

		/// <summary>
		/// Interface type description
		/// </summary>
		[DataMember]
		public string InterfaceTypeDescription { get; set; }

		/// <summary>
		/// Interface description ( reserved for Interface description from: IF-MIB::ifTable::ifDescr)
		/// </summary>
		[DataMember]
		public string InterfaceDescription { get; private set; }

		/// <summary>
		/// Interface caption. Note: property InterfaceCaption provide mechanizmus according to interface type to decide what will be returned (ifDescription, ifName or ifAlias)
		/// </summary>
		[DataMember]
		public string InterfaceCaption { get; private set; }
		
		/// <summary>
		/// Operating status - reserved for Interface operating status description from: IF-MIB::ifTable::ifOperStatus
		/// </summary>
		[DataMember]
		public string OperatingStatus { get; private set; }

		/// <summary>
		/// Interface status (swup or swdown)
		/// </summary>
		[DataMember]
		public DiscoveryInterfaceStatus InterfaceStatus { get; private set; }

		/// <summary>
		/// Interface name ( reserved for Interface name from: IF-MIB::ifXTable::ifXEntry::ifName)
		/// </summary>
		[DataMember]
		public string IfxName { get; private set; }

		/// <summary>
		/// Interface PhysicalAddress ( reserved for Interface physical address from:  IF-MIB::ifTable::ifPhysAddress)
		/// </summary>
		[DataMember]
		public string PhysicalAddress { get; private set; }

		/// <summary>
		/// Tells whether this interface has been selected by the user for monitoring.
		/// </summary>
		[DataMember]
		public bool IsSelected { get; set; }

		/// <summary>
		/// Private, so code outside the class builds instances only through the two public
		/// constructors.
		/// </summary>
		private DiscoveryInterface()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="interfaceID">ID of discovered interface</param>
		/// <param name="interfaceType">Interface type - number / code reserved for Interface type in IF-MIB::ifTable::ifType</param>
		/// <param name="interfaceDescription">interface description ( reserved for Interface description from: IF-MIB::ifTable::ifDescr)</param>
		/// <param name="interfaceStatus">operating status - reserved for Interface operating status description from: IF-MIB::ifTable::ifOperStatus</param>
		/// <param name="discoveryInterfaceStatus">interface status swup/swdown</param>
		/// <param name="ifxName">interface name  ( reserved for Interface name from: IF-MIB::ifXTable::ifXEntry::ifName)</param>
		/// <param name="physicalAddress">interface PhysicalAddress ( reserved for Interface physical address from:  IF-MIB::ifTable::ifPhysAddress)</param>
		/// <param name="ifAlias">Interface Caption. Note: property InterfaceCaption provide mechanizmus according to interface type to decide what will be returned (ifDescription, ifName or ifAlias)</param>
		public DiscoveryInterface(int interfaceID, int interfaceType, string interfaceDescription, string interfaceStatus, DiscoveryInterfaceStatus discoveryInterfaceStatus, string ifxName, string physicalAddress, string ifAlias)
		{
			// InterfaceTypeDescription and IsSelected are left unset here. ifAlias is used only to
			// build the caption and is not stored.
			InterfaceID = interfaceID;
			InterfaceType = interfaceType;
			InterfaceDescription = interfaceDescription;
			OperatingStatus = interfaceStatus;
			InterfaceStatus = discoveryInterfaceStatus;
			IfxName = ifxName;
			PhysicalAddress = physicalAddress;
			// The caption is computed once here. The copy constructor copies it rather than
			// rebuilding it.
			InterfaceCaption = GetInterfaceCaption(interfaceDescription, ifxName, ifAlias);
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="intf">instance to copy from</param>
		public DiscoveryInterface(DiscoveryInterface intf)
		{
			// Copies every property, including the caption as stored and IsSelected. A null intf
			// throws NullReferenceException.
			InterfaceID = intf.InterfaceID;
			InterfaceType = intf.InterfaceType;
			InterfaceTypeDescription = intf.InterfaceTypeDescription;
			InterfaceDescription = intf.InterfaceDescription;
			InterfaceCaption = intf.InterfaceCaption;
			OperatingStatus = intf.OperatingStatus;
			InterfaceStatus = intf.InterfaceStatus;
			IfxName = intf.IfxName;
			PhysicalAddress = intf.PhysicalAddress;
			IsSelected = intf.IsSelected;
		}

        /// <summary>
        /// Builds the interface caption from its description, name and alias
        /// </summary>
        /// <param name="ifDescription">interface description</param>
        /// <param name="ifName">interface name</param>
        /// <param name="ifAlias">interface alias</param>
        /// <returns>interface caption</returns>
        public static string GetInterfaceCaption(string ifDescription, string ifName, string ifAlias)
        {
		    // Both branches below overwrite this, so "?" is never returned. A null description can
		    // still make the result null.
		    string caption = "?";
		    bool match = false;
            
            // Matches names made only of slash-separated numbers with at least one slash. "1/0/3"
            // matches, but "Gi1/0/3" and "3" do not.
            if (!string.IsNullOrEmpty(ifName) && 
                Regex.Match(ifName, "^(\\d+/)+\\d+$", RegexOptions.Compiled).Success)
            {
                match = true;
            }

            if (match)
		    {
                // The alias wins over the description here. An empty alias falls back to the
                // description, which may itself be null or empty.
                caption = string.Format(RES.LIBCODE_DP0_1, ifName, string.IsNullOrEmpty(ifAlias) ? ifDescription : ifAlias);
            }
		    else
            {
        		// Example: description "eth0" with alias "uplink" gives "eth0 · uplink". A null
        		// description with alias "uplink" gives " · uplink".
        		caption = ifDescription;
                if (!string.IsNullOrEmpty(ifAlias))
                {
                    caption += " · " + ifAlias;
                }
                else if (!string.IsNullOrEmpty(ifName))
                {
                    // Without a description the name alone is used. With neither alias nor name,
                    // the description is returned as given, even when it is null.
                    if (!string.IsNullOrEmpty(caption))
                    {
                        // avoid caption duplication in cases
                        // like "ge-1/2/3 - ge-0/0/0"
                        // "GigaEthernet  0/1 - GigaEthernet-0/1"
                        if (caption != ifName && caption.Replace(" ", string.Empty).Trim().ToUpper() != ifName.Replace("-", string.Empty).Trim().ToUpper())
                        {
                            // Example: description "Ethernet1" with name "et1" gives "Ethernet1 -
                            // et1".
                            caption += $" - {ifName}";
                        }
                    }
                    else caption = ifName;
                }
            }
            return caption;
        }
	}
}
