// Small replacement for #SNMP (Lextm.SharpSnmpLib), written for this suite with only the members
// Bramero.Messenger.Lib calls: the SNMP data types, each holding its BER content octets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;

namespace Lextm.SharpSnmpLib
{
    /// <summary>
    /// Gives the encoder the content octets of a value.
    /// </summary>
    internal interface IBerContent
    {
        byte[] Content { get; }
    }

    public sealed class Integer32 : ISnmpData, IBerContent
    {
        readonly int value;

        public Integer32(int value)
        {
            this.value = value;
        }

        internal Integer32(byte[] content)
        {
            value = (int)Ber.DecodeSigned(content);
        }

        public SnmpType TypeCode { get { return SnmpType.Integer32; } }
        byte[] IBerContent.Content { get { return Ber.EncodeSigned(value); } }

        public override string ToString()
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }

    public sealed class Gauge32 : ISnmpData, IBerContent
    {
        readonly uint value;

        public Gauge32(uint value)
        {
            this.value = value;
        }

        internal Gauge32(byte[] content)
        {
            value = (uint)Ber.DecodeUnsigned(content);
        }

        public SnmpType TypeCode { get { return SnmpType.Gauge32; } }
        byte[] IBerContent.Content { get { return Ber.EncodeUnsigned(value); } }

        public override string ToString()
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Hundredths of a second; shown as a TimeSpan.
    /// </summary>
    public sealed class TimeTicks : ISnmpData, IBerContent
    {
        readonly uint value;

        public TimeTicks(uint value)
        {
            this.value = value;
        }

        internal TimeTicks(byte[] content)
        {
            value = (uint)Ber.DecodeUnsigned(content);
        }

        public SnmpType TypeCode { get { return SnmpType.TimeTicks; } }
        byte[] IBerContent.Content { get { return Ber.EncodeUnsigned(value); } }

        public override string ToString()
        {
            return new TimeSpan(value * 100000L).ToString();
        }
    }

    /// <summary>
    /// An IPv4 address.
    /// </summary>
    public sealed class IP : ISnmpData, IBerContent
    {
        readonly byte[] address;

        public IP(IPAddress address)
        {
            this.address = address.GetAddressBytes();
            if (this.address.Length != 4)
                throw new ArgumentException("SNMP IpAddress must be IPv4", "address");
        }

        internal IP(byte[] content)
        {
            address = content;
        }

        public SnmpType TypeCode { get { return SnmpType.IPAddress; } }
        byte[] IBerContent.Content { get { return address; } }

        public override string ToString()
        {
            return new IPAddress(address).ToString();
        }
    }

    /// <summary>
    /// Bytes; text is stored and shown as UTF-8.
    /// </summary>
    public sealed class OctetString : ISnmpData, IBerContent
    {
        readonly byte[] raw;

        public OctetString(string content)
        {
            raw = Encoding.UTF8.GetBytes(content);
        }

        public OctetString(byte[] raw)
        {
            this.raw = raw;
        }

        public SnmpType TypeCode { get { return SnmpType.OctetString; } }
        byte[] IBerContent.Content { get { return raw; } }

        public override string ToString()
        {
            return Encoding.UTF8.GetString(raw);
        }
    }

    public sealed class Null : ISnmpData, IBerContent
    {
        public SnmpType TypeCode { get { return SnmpType.Null; } }
        byte[] IBerContent.Content { get { return new byte[0]; } }

        public override string ToString()
        {
            return "Null";
        }
    }

    /// <summary>
    /// An OID in dotted form, e.g. 1.3.6.1.2.1.1.1.0.
    /// </summary>
    public sealed class ObjectIdentifier : ISnmpData, IBerContent
    {
        readonly uint[] numbers;

        public ObjectIdentifier(string text)
        {
            string[] parts = text.Trim().Split('.');
            if (parts.Length < 2)
                throw new ArgumentException("an OID needs at least two numbers: " + text, "text");
            numbers = new uint[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                numbers[i] = uint.Parse(parts[i], CultureInfo.InvariantCulture);
            if (numbers[0] > 2 || (numbers[0] < 2 && numbers[1] >= 40))
                throw new ArgumentException("invalid OID: " + text, "text");
        }

        internal ObjectIdentifier(byte[] content)
        {
            List<uint> list = new List<uint>();
            ulong current = 0;
            foreach (byte b in content)
            {
                current = (current << 7) | (uint)(b & 0x7F);
                if ((b & 0x80) != 0)
                    continue;
                if (list.Count == 0)
                {
                    uint first = current < 40 ? 0u : current < 80 ? 1u : 2u;
                    list.Add(first);
                    list.Add((uint)(current - 40 * first));
                }
                else
                    list.Add((uint)current);
                current = 0;
            }
            numbers = list.ToArray();
        }

        public SnmpType TypeCode { get { return SnmpType.ObjectIdentifier; } }

        byte[] IBerContent.Content
        {
            get
            {
                List<byte> content = new List<byte>();
                AppendBase128(content, 40UL * numbers[0] + numbers[1]);
                for (int i = 2; i < numbers.Length; i++)
                    AppendBase128(content, numbers[i]);
                return content.ToArray();
            }
        }

        static void AppendBase128(List<byte> content, ulong value)
        {
            int start = content.Count;
            content.Add((byte)(value & 0x7F));
            value >>= 7;
            while (value > 0)
            {
                content.Insert(start, (byte)(0x80 | (value & 0x7F)));
                value >>= 7;
            }
        }

        public override string ToString()
        {
            return string.Join(".", Array.ConvertAll(numbers, n => n.ToString(CultureInfo.InvariantCulture)));
        }
    }

    /// <summary>
    /// The types an agent may answer with that the suite never sends (Counter32, Counter64,
    /// Opaque, and the v2c exceptions noSuchObject, noSuchInstance, endOfMibView).
    /// </summary>
    internal sealed class ReceivedData : ISnmpData, IBerContent
    {
        readonly SnmpType type;
        readonly byte[] content;

        internal ReceivedData(SnmpType type, byte[] content)
        {
            this.type = type;
            this.content = content;
        }

        public SnmpType TypeCode { get { return type; } }
        byte[] IBerContent.Content { get { return content; } }

        public override string ToString()
        {
            switch (type)
            {
                case SnmpType.Counter32:
                case SnmpType.Counter64:
                    return Ber.DecodeUnsigned(content).ToString(CultureInfo.InvariantCulture);
                case SnmpType.Opaque:
                    return ByteTool.Convert(content);
                default:
                    return type.ToString();
            }
        }
    }
}
