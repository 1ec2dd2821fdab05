/*
 * Result code for alert migration messages, with Success as its only member.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
    public enum AlertMigrationCode
    {
        Success = 0
    }
}
