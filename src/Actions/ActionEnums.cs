/*
 * Enumerations naming an action's environment, execution mode and status; the last two hold only
 * Unknown.
 */
namespace ValteMex.Orion.Core.Models.Actions
{
    public enum ActionEnviromentType
    {
        Alerting = 0,
        Reporting
    }

    public enum ActionExecutionModeType
    {
        Unknown = 0
    }

    public enum ActionStatus
    {
        Unknown = 0
    }
}
