/*
 * SNMP protocol versions for credentials, with None as the zero default.
 */
namespace ValteMex.Orion.Core.Models.Credentials
{
    public enum SNMPVersion
    {
        None = 0,
        SNMP1,
        SNMP2c,
        SNMP3
    }
}
