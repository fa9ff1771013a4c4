// Small replacement for #SNMP (Lextm.SharpSnmpLib), written for this suite: the BER (X.690)
// encoding and decoding of SNMP v1/v2c messages that Messenger sends and receives.
using System;
using System.Collections.Generic;
using System.IO;

namespace Lextm.SharpSnmpLib
{
    /// <summary>
    /// A decoded SNMP message: version, community and one PDU.
    /// </summary>
    internal sealed class SnmpMessage
    {
        internal int Version;
        internal byte[] Community;
        internal SnmpType PduType;
        internal int RequestId;
        internal int ErrorStatus;       // non-repeaters in a GetBulkRequest
        internal int ErrorIndex;        // max-repetitions in a GetBulkRequest
        internal IList<Variable> Variables;
    }

    internal static class Ber
    {
        static readonly string[] ErrorNames =
        {
            "noError", "tooBig", "noSuchName", "badValue", "readOnly", "genErr", "noAccess", "wrongType",
            "wrongLength", "wrongEncoding", "wrongValue", "noCreation", "inconsistentValue",
            "resourceUnavailable", "commitFailed", "undoFailed", "authorizationError", "notWritable",
            "inconsistentName",
        };

        internal static string ErrorName(int errorStatus)
        {
            return errorStatus >= 0 && errorStatus < ErrorNames.Length ? ErrorNames[errorStatus] : errorStatus.ToString();
        }

        internal static byte[] Encode(SnmpMessage message)
        {
            MemoryStream varbinds = new MemoryStream();
            foreach (Variable variable in message.Variables)
            {
                MemoryStream varbind = new MemoryStream();
                WriteData(varbind, variable.Id);
                WriteData(varbind, variable.Data);
                WriteTlv(varbinds, (byte)SnmpType.Sequence, varbind.ToArray());
            }
            MemoryStream pdu = new MemoryStream();
            WriteTlv(pdu, (byte)SnmpType.Integer32, EncodeSigned(message.RequestId));
            WriteTlv(pdu, (byte)SnmpType.Integer32, EncodeSigned(message.ErrorStatus));
            WriteTlv(pdu, (byte)SnmpType.Integer32, EncodeSigned(message.ErrorIndex));
            WriteTlv(pdu, (byte)SnmpType.Sequence, varbinds.ToArray());
            MemoryStream body = new MemoryStream();
            WriteTlv(body, (byte)SnmpType.Integer32, EncodeSigned(message.Version));
            WriteTlv(body, (byte)SnmpType.OctetString, message.Community);
            WriteTlv(body, (byte)message.PduType, pdu.ToArray());
            MemoryStream result = new MemoryStream();
            WriteTlv(result, (byte)SnmpType.Sequence, body.ToArray());
            return result.ToArray();
        }

        internal static SnmpMessage Decode(byte[] buffer, int length)
        {
            int position = 0;
            byte[] body = ReadTlv(buffer, ref position, length, (byte)SnmpType.Sequence);
            int bodyPosition = 0;
            SnmpMessage message = new SnmpMessage();
            message.Version = (int)DecodeSigned(ReadTlv(body, ref bodyPosition, body.Length, (byte)SnmpType.Integer32));
            message.Community = ReadTlv(body, ref bodyPosition, body.Length, (byte)SnmpType.OctetString);
            byte pduTag;
            byte[] pdu = ReadTlv(body, ref bodyPosition, body.Length, out pduTag);
            message.PduType = (SnmpType)pduTag;
            int pduPosition = 0;
            message.RequestId = (int)DecodeSigned(ReadTlv(pdu, ref pduPosition, pdu.Length, (byte)SnmpType.Integer32));
            message.ErrorStatus = (int)DecodeSigned(ReadTlv(pdu, ref pduPosition, pdu.Length, (byte)SnmpType.Integer32));
            message.ErrorIndex = (int)DecodeSigned(ReadTlv(pdu, ref pduPosition, pdu.Length, (byte)SnmpType.Integer32));
            byte[] varbinds = ReadTlv(pdu, ref pduPosition, pdu.Length, (byte)SnmpType.Sequence);
            message.Variables = new List<Variable>();
            int varbindsPosition = 0;
            while (varbindsPosition < varbinds.Length)
            {
                byte[] varbind = ReadTlv(varbinds, ref varbindsPosition, varbinds.Length, (byte)SnmpType.Sequence);
                int varbindPosition = 0;
                ObjectIdentifier id = new ObjectIdentifier(ReadTlv(varbind, ref varbindPosition, varbind.Length, (byte)SnmpType.ObjectIdentifier));
                byte tag;
                byte[] content = ReadTlv(varbind, ref varbindPosition, varbind.Length, out tag);
                message.Variables.Add(new Variable(id, CreateData((SnmpType)tag, content)));
            }
            return message;
        }

        static ISnmpData CreateData(SnmpType type, byte[] content)
        {
            switch (type)
            {
                case SnmpType.Integer32: return new Integer32(content);
                case SnmpType.OctetString: return new OctetString(content);
                case SnmpType.Null: return new Null();
                case SnmpType.ObjectIdentifier: return new ObjectIdentifier(content);
                case SnmpType.IPAddress: return new IP(content);
                case SnmpType.Gauge32: return new Gauge32(content);
                case SnmpType.TimeTicks: return new TimeTicks(content);
                // These types come back as ReceivedData holding their raw content octets. #SNMP
                // gives each of them its own data class.
                case SnmpType.Counter32:
                case SnmpType.Counter64:
                case SnmpType.Opaque:
                case SnmpType.NoSuchObject:
                case SnmpType.NoSuchInstance:
                case SnmpType.EndOfMibView:
                    return new ReceivedData(type, content);
                default:
                    throw new InvalidDataException(string.Format("unknown SNMP data type 0x{0:X2}", (int)type));
            }
        }

        static void WriteData(Stream stream, ISnmpData data)
        {
            WriteTlv(stream, (byte)data.TypeCode, ((IBerContent)data).Content);
        }

        static void WriteTlv(Stream stream, byte tag, byte[] content)
        {
            stream.WriteByte(tag);
            int length = content.Length;
            if (length < 0x80)
                stream.WriteByte((byte)length);
            else
            {
                byte[] lengthBytes = EncodeUnsignedBytes((ulong)length);
                stream.WriteByte((byte)(0x80 | lengthBytes.Length));
                stream.Write(lengthBytes, 0, lengthBytes.Length);
            }
            stream.Write(content, 0, content.Length);
        }

        static byte[] ReadTlv(byte[] buffer, ref int position, int end, byte expectedTag)
        {
            byte tag;
            byte[] content = ReadTlv(buffer, ref position, end, out tag);
            if (tag != expectedTag)
                throw new InvalidDataException(string.Format("expected BER tag 0x{0:X2}, found 0x{1:X2}", expectedTag, tag));
            return content;
        }

        static byte[] ReadTlv(byte[] buffer, ref int position, int end, out byte tag)
        {
            if (position + 2 > end)
                throw new InvalidDataException("truncated BER data");
            tag = buffer[position++];
            int length = buffer[position++];
            if ((length & 0x80) != 0)
            {
                int count = length & 0x7F;
                if (count == 0 || count > 4 || position + count > end)
                    throw new InvalidDataException("invalid BER length");
                length = 0;
                for (int i = 0; i < count; i++)
                    length = (length << 8) | buffer[position++];
            }
            if (length < 0 || position + length > end)
                throw new InvalidDataException("truncated BER data");
            byte[] content = new byte[length];
            Array.Copy(buffer, position, content, 0, length);
            position += length;
            return content;
        }

        /// <summary>
        /// Minimal two's-complement big-endian octets.
        /// </summary>
        internal static byte[] EncodeSigned(long value)
        {
            List<byte> bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)(value & 0xFF));
                value >>= 8;
            }
            while (!((value == 0 && (bytes[0] & 0x80) == 0) || (value == -1 && (bytes[0] & 0x80) != 0)));
            return bytes.ToArray();
        }

        /// <summary>
        /// Big-endian octets of a non-negative value, with a leading zero when the top bit is set.
        /// </summary>
        internal static byte[] EncodeUnsigned(ulong value)
        {
            byte[] bytes = EncodeUnsignedBytes(value);
            if ((bytes[0] & 0x80) == 0)
                return bytes;
            byte[] result = new byte[bytes.Length + 1];
            Array.Copy(bytes, 0, result, 1, bytes.Length);
            return result;
        }

        static byte[] EncodeUnsignedBytes(ulong value)
        {
            List<byte> bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)(value & 0xFF));
                value >>= 8;
            }
            while (value > 0);
            return bytes.ToArray();
        }

        internal static long DecodeSigned(byte[] content)
        {
            if (content.Length == 0)
                return 0;
            long value = (content[0] & 0x80) != 0 ? -1 : 0;
            foreach (byte b in content)
                value = (value << 8) | b;
            return value;
        }

        internal static ulong DecodeUnsigned(byte[] content)
        {
            ulong value = 0;
            foreach (byte b in content)
                value = (value << 8) | b;
            return value;
        }
    }
}
