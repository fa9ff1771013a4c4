// Small replacement for #SNMP (Lextm.SharpSnmpLib), written for this suite with only the members
// Bramero.Messenger.Lib calls: the data interface and the type and version codes.
namespace Lextm.SharpSnmpLib
{
    /// <summary>
    /// An SNMP value (the value of a variable binding).
    /// </summary>
    public interface ISnmpData
    {
        SnmpType TypeCode { get; }
    }

    /// <summary>
    /// The BER tag of each SNMP type.
    /// </summary>
    public enum SnmpType
    {
        Integer32 = 0x02,
        OctetString = 0x04,
        Null = 0x05,
        ObjectIdentifier = 0x06,
        Sequence = 0x30,
        IPAddress = 0x40,
        Counter32 = 0x41,
        Gauge32 = 0x42,
        TimeTicks = 0x43,
        Opaque = 0x44,
        Counter64 = 0x46,
        NoSuchObject = 0x80,
        NoSuchInstance = 0x81,
        EndOfMibView = 0x82,
        GetRequestPdu = 0xA0,
        GetNextRequestPdu = 0xA1,
        ResponsePdu = 0xA2,
        SetRequestPdu = 0xA3,
        GetBulkRequestPdu = 0xA5,
    }

    /// <summary>
    /// The protocol version; V2 is SNMP v2c (community-based).
    /// </summary>
    public enum VersionCode
    {
        V1 = 0,
        V2 = 1,
        V3 = 3,
    }
}
