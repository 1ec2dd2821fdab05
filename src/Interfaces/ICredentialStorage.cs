/*
 * Interface that gives a list of credentials as a sequence of integers.
 */
namespace ValteMex.Orion.Core.Models.Interfaces
{
    using System.Collections.Generic;

    public interface ICredentialStorage
    {
        IEnumerable<int> GetCredentialList();
    }
}
