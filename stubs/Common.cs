// Small replacement for the outside library ValteMex.Common: type and enum look-ups,
// a deep clone, an in-memory stream, IPv4 helpers and Iterate, only the members the models call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace ValteMex.Common
{
    public static class TypeHelper
    {
        public static Type GetType(string typeName, bool throwOnError, bool ignoreCase)
        {
            return Type.GetType(typeName, throwOnError, ignoreCase);
        }
    }

    public static class EnumHelper
    {
        public static T GetMemberFromName<T>(string name) where T : struct
        {
            return (T)Enum.Parse(typeof(T), name, true);
        }
    }
}

namespace ValteMex.Common.Utility
{
    public static class ObjectHelper
    {
        /// <summary>
        /// Creates a deep copy of a serializable object (through DataContractSerializer, references kept).
        /// </summary>
        public static object CreateClone(object source)
        {
            var serializer = new DataContractSerializer(source.GetType(), new DataContractSerializerSettings { PreserveObjectReferences = true });
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, source);
                stream.Position = 0;
                return serializer.ReadObject(stream);
            }
        }
    }
}

namespace ValteMex.Common.IO
{
    /// <summary>
    /// Growable in-memory stream.
    /// </summary>
    public class DynamicStream : MemoryStream
    {
    }
}

namespace ValteMex.Common.Net
{
    public static class HostHelper
    {
        /// <summary>
        /// Normalizes an IPv4 address: trims it and drops leading zeros of its octets.
        /// </summary>
        public static string NormalizeIPAddress(string ipAddress)
        {
            return string.Join(".", ipAddress.Trim().Split('.').Select(octet => byte.Parse(octet).ToString()));
        }

        public static uint ConvertIPAddressToLong(string ipAddress)
        {
            uint result = 0;
            foreach (var octet in NormalizeIPAddress(ipAddress).Split('.'))
            {
                result = (result << 8) | byte.Parse(octet);
            }
            return result;
        }

        public static string ConvertLongToIPAddress(uint ipAddress)
        {
            return string.Format("{0}.{1}.{2}.{3}", ipAddress >> 24, (ipAddress >> 16) & 0xFF, (ipAddress >> 8) & 0xFF, ipAddress & 0xFF);
        }
    }
}

namespace ValteMex.Common.Extensions
{
    public static class EnumerableExtensions
    {
        public static void Iterate<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }
    }
}
