// Small replacement for the outside library ValteMex.Orion.Core.SharedCredentials: the credential base types.
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.SharedCredentials
{
    [Serializable]
    [DataContract(Name = "Credential", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public abstract class Credential
    {
        [DataMember]
        public int? ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Copies the base credential fields from <paramref name="source"/>.
        /// </summary>
        public void CopyFrom(Credential source)
        {
            ID = source.ID;
            Name = source.Name;
        }
    }

    public interface IOrderedCredential
    {
        int Order { get; set; }
    }

    public interface ICredentialMatch
    {
        bool Match(Credential otherCredential);
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class CredentialPropertyAttribute : Attribute
    {
    }
}
