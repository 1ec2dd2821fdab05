/*
 * An IPv4 subnet kept as dotted strings for network address and mask, plus a selected flag; only
 * these three fields are serialized. The two-string constructor normalizes both strings, clears
 * host bits and computes the classful summary at once. Otherwise, the class text, the class
 * network and a 64-bit ID are computed on first read and cached in private fields. Equality and
 * hashing use only the address and mask strings, and AdressInSubnet tests an IPv4 address against
 * them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using ValteMex.Common.Net;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.Discovery
{
    [Serializable, DataContract(Name = "Subnet", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class Subnet
    {
        [DataMember(Name = "SubnetIP", Order = 1)] 
        private string subnetIP;

        public string SubnetIP
        {
            get { return subnetIP; }
            set { subnetIP = value; }
        }

        [DataMember(Name = "SubnetMask", Order = 1)] 
        private string subnetMask;

        public string SubnetMask
        {
            get { return subnetMask; }
            set { subnetMask = value; }
        }

        [DataMember(Name = "Selected", Order = 1)] 
        private bool selected;

        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        /// <summary>
        /// These caches are not serialized. A subnetID of 0 or an empty subnetClass means the value
        /// is not computed yet.
        /// </summary>
        private ulong subnetID;
        private uint subnetClassID;
        private string subnetClass;

        public string SubnetClass
        {
            get
            {
                // After deserialization or the parameterless constructor the cache is empty, so
                // the first read computes it. An address above the class C range throws
                // ArgumentOutOfRangeException from here.
                if (string.IsNullOrEmpty(subnetClass))
                {
                    CalculateSubnet();
                }
                return subnetClass;
            }
        }

        public uint SubnetClassID
        {
            get
            {
                // The class text, not subnetClassID, serves as the computed flag, because a class
                // network of 0 is a valid result.
                if (string.IsNullOrEmpty(subnetClass))
                {
                    CalculateSubnet();
                }
                return subnetClassID;
            }
        }

        public ulong SubnetID
        {
            get
            {
                if (subnetID == 0)
                {
                    uint ip = HostHelper.ConvertIPAddressToLong(SubnetIP);
                    uint mask = HostHelper.ConvertIPAddressToLong(SubnetMask);
                    subnetID = (((ulong)ip) << 32) + mask;
                }

                return subnetID;
            }
        }


        public Subnet()
        {}

        public Subnet(string subnetIP, string subnetMask)
        {
            // The parameters shadow the fields, so these lines rework the arguments; the fields
            // are set only through this. further down.
            subnetIP = HostHelper.NormalizeIPAddress(subnetIP);                         
            subnetMask = HostHelper.NormalizeIPAddress(subnetMask);
            uint ip = HostHelper.ConvertIPAddressToLong(subnetIP);
            uint mask = HostHelper.ConvertIPAddressToLong(subnetMask);
            ip = ip & mask;

            this.subnetIP = HostHelper.ConvertLongToIPAddress(ip);
            this.subnetMask = HostHelper.ConvertLongToIPAddress(mask);
            // Constructed subnets start selected; the three-argument overload then overwrites
            // this.
            Selected = true;
            // Running this now makes an address outside classes A to C throw during construction.
            CalculateSubnet();
        }

        public Subnet(string subnetIP, string subnetMask, bool selected)
            : this(subnetIP, subnetMask)
        {

            Selected = selected;
        }

        public bool Equals(Subnet obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Compares the stored strings as they are. Subnets built by the constructor hold
            // strings rebuilt from numbers, while values assigned through the setters are compared
            // as given.
            return Equals(obj.SubnetIP, SubnetIP) && Equals(obj.SubnetMask, SubnetMask);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check, so an instance of a subclass never equals a Subnet.
            if (obj.GetType() != typeof (Subnet)) return false;
            return Equals((Subnet) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same two strings that Equals compares, so equal subnets hash alike; a
                // null string counts as 0.
                return ((SubnetIP != null ? SubnetIP.GetHashCode() : 0)*397) ^ (SubnetMask != null ? SubnetMask.GetHashCode() : 0);
            }
        }

        public static string GetSubnetClass(string ip, out uint mask)
        {
            mask = 0;
            uint ipNum = HostHelper.ConvertIPAddressToLong(ip);
            if ((ipNum & 0x80000000) == 0)
            {
                mask = 0xFF000000;
                return "A";
            }
            if ((ipNum & 0x40000000) == 0)
            {
                mask = 0xFFFF0000;
                return "B";
            }
            if ((ipNum & 0x20000000) == 0)
            {
                mask = 0xFFFFFF00;
                return "C";
            }

            return null;
        }

        private void CalculateSubnet()
        {
            uint mask;
            string ip = SubnetIP;
            uint ipNum = HostHelper.ConvertIPAddressToLong(ip);
            string subClass = GetSubnetClass(ip, out mask);
            if(subClass == null)
            {
                throw new ArgumentOutOfRangeException("subnet class");
            }

            subnetClassID = ipNum & mask;
            subnetClass = string.Format(Resources.WEBCODE_VB0_2, subClass, HostHelper.ConvertLongToIPAddress(subnetClassID), HostHelper.ConvertLongToIPAddress(mask));
        }

        public bool AdressInSubnet(IPAddress ipAddress)
        {
            if (ipAddress == null)
                throw new ArgumentNullException("ipAddress");

            // Anything other than IPv4 is rejected because the comparison works on 32-bit values.
            if (ipAddress.AddressFamily != AddressFamily.InterNetwork)
                throw new ArgumentException("ipAddress is not valid IPv4 address");

            var network = HostHelper.ConvertIPAddressToLong(SubnetIP);
            var mask = HostHelper.ConvertIPAddressToLong(SubnetMask);
            var searched = HostHelper.ConvertIPAddressToLong(ipAddress.ToString());
            return ((searched & mask) == network);
        }
    }
}
