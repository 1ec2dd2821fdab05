namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
    public static class DiscoveryNodeStatusCompare
    {
        public static bool Contains(this DiscoveryNodeStatus status, DiscoveryNodeStatus condition)
        {
            return (status & condition) == condition;
        }
    }
}
