/*
 * Enumerations for discovery: status, the phases it passes through, group selection mode, VLAN
 * port and node subtypes, and SNMPv3 authentication, privacy and security levels.
 */
namespace ValteMex.Orion.Core.Models.Enums
{
	public enum DiscoveryStatus
	{
		Unknown = 0
	}

	public enum DiscoveryPhase
	{
		Unknown = 0,
		Detection,
		Inventory,
		Processing
	}

	public enum GroupSelectionMode
	{
		Single = 0
	}

	public enum VlanPortType
	{
		Unknown = 0
	}

	public enum DiscoveredNodeSubType
	{
		None = 0
	}

	public enum SNMPv3AuthType
	{
		None = 0,
		MD5,
		SHA1
	}

	public enum SNMPv3PrivacyType
	{
		None = 0,
		DES56,
		AES128
	}

	public enum SnmpAuthenticationLevel
	{
		NoAuthNoPriv = 0,
		AuthNoPriv,
		AuthPriv
	}
}
