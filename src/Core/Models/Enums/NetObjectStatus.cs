namespace ValteMex.Orion.Core.Models.Enums
{
	public static class ImportStatusCompare
	{
		public static bool Contains(this NetObjectStatus status, NetObjectStatus condition)
		{
			return (status & condition) == condition;
		}
	}
}
