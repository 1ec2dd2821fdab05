namespace ValteMex.Orion.Core.Models.Interfaces
{
    /// <summary>
    /// Marker of the protocols that discovery can prefer.
    /// </summary>
    public interface IDiscoveredProtocol
    {
    }
}
