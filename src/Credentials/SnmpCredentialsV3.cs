/*
 * An SNMP v3 credential holding user, context, authentication and privacy types with their
 * passwords, and two key-is-password flags, each marked as a credential property. The default
 * constructor sets every string, including the base Name, to empty and both types to None. The
 * copy constructor copies base members through CopyFrom and then each own field.
 * AuthenticationLevel derives the security level from the two types on every read. Match compares
 * every own field plus Name.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ValteMex.Common;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.Credentials
{
    [Serializable]
    [DataContract(Name = "SnmpCredentialsV3", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class SnmpCredentialsV3 : SnmpCredentials
    {
        /// <summary>
        /// Each read builds a new instance, so a caller changing it affects no other caller.
        /// </summary>
        public static SnmpCredentialsV3 Empty
        {
            get { return new SnmpCredentialsV3(); }
        }

        [DataMember, CredentialProperty]
        public string UserName { get; set; }

        [DataMember, CredentialProperty]
        public  string Context { get; set; }

        [DataMember, CredentialProperty]
        public SNMPv3PrivacyType PrivacyType { get; set; }

        [DataMember, CredentialProperty]
        public SNMPv3AuthType AuthenticationType { get; set; }

        [DataMember, CredentialProperty]
        public string PrivacyPassword { get; set; }

        [DataMember, CredentialProperty]
        public string AuthenticationPassword { get; set; }

        [DataMember, CredentialProperty]
        public bool PrivacyKeyIsPassword { get; set; }

        [DataMember, CredentialProperty]
        public bool AuthenticationKeyIsPassword { get; set; }

        public override SNMPVersion Version
        {
            get
            {
                return SNMPVersion.SNMP3;
            }
        }

        /// <summary>
        /// Authentication None always gives NoAuthNoPriv, whatever the privacy type. Any other
        /// authentication type gives AuthNoPriv when PrivacyType is None, and AuthPriv otherwise.
        /// </summary>
        public SnmpAuthenticationLevel AuthenticationLevel
        {
            get
            {
                // The reset is needed because the case of no authentication with a privacy type
                // set leaves the switch without an assignment; that case must still report
                // NoAuthNoPriv.
                authenticationLevel = SnmpAuthenticationLevel.NoAuthNoPriv;
                switch (AuthenticationType)
                {
                    case SNMPv3AuthType.None:
                        if (PrivacyType == SNMPv3PrivacyType.None)
                        {
                            authenticationLevel = SnmpAuthenticationLevel.NoAuthNoPriv;
                        }
                        break;
                    default:
                        if (PrivacyType == SNMPv3PrivacyType.None)
                        {
                            authenticationLevel = SnmpAuthenticationLevel.AuthNoPriv;
                        }
                        else
                        {
                            authenticationLevel = SnmpAuthenticationLevel.AuthPriv;
                        }
                        break;
                }
                return authenticationLevel;
            }
        }

        /// <summary>
        /// Written and read only inside the AuthenticationLevel getter, and not a DataMember.
        /// </summary>
        private SnmpAuthenticationLevel authenticationLevel;

        public SnmpCredentialsV3()
        {
            // Name is reset here as well because Match compares it.
            Name = String.Empty;
            UserName = String.Empty;
            Context = String.Empty;
            PrivacyType = SNMPv3PrivacyType.None;
            AuthenticationType = SNMPv3AuthType.None;
            AuthenticationPassword = String.Empty;
            PrivacyPassword = String.Empty;
            PrivacyKeyIsPassword = false;
            AuthenticationKeyIsPassword = false;
        }

        /// <summary>
        /// src must not be null; CopyFrom handles the base members before each own field is copied.
        /// </summary>
        public SnmpCredentialsV3(SnmpCredentialsV3 src)
        {
            CopyFrom(src);
            UserName = src.UserName;
            Context = src.Context;
            PrivacyType = src.PrivacyType;
            AuthenticationType = src.AuthenticationType;
            AuthenticationPassword = src.AuthenticationPassword;
            PrivacyPassword = src.PrivacyPassword;
            PrivacyKeyIsPassword = src.PrivacyKeyIsPassword;
            AuthenticationKeyIsPassword = src.AuthenticationKeyIsPassword;
        }

        public override bool Match(Credential otherCredential)
        {
            if (otherCredential == null) return false;
            SnmpCredentialsV3 other = otherCredential as SnmpCredentialsV3;
            if (other == null) return false;

            // Unlike the v2c Match, Name takes part here. All strings compare ordinally, so a
            // difference in case, or null against empty, gives no match.
            return string.Equals(Name, other.Name) 
                && string.Equals(UserName, other.UserName) 
                && string.Equals(Context, other.Context)
                && PrivacyType == other.PrivacyType
                && AuthenticationType == other.AuthenticationType
                && string.Equals(AuthenticationPassword, other.AuthenticationPassword)
                && string.Equals(PrivacyPassword, other.PrivacyPassword)
                && PrivacyKeyIsPassword == other.PrivacyKeyIsPassword
                && AuthenticationKeyIsPassword == other.AuthenticationKeyIsPassword;
        }
    }
}
