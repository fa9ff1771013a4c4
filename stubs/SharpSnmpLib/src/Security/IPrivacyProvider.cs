// Small replacement for #SNMP (Lextm.SharpSnmpLib.Security), written for this suite with only the
// members Bramero.Messenger.Lib uses: the type of BulkWalk's privacy argument.
namespace Lextm.SharpSnmpLib.Security
{
    /// <summary>
    /// SNMP v3 privacy (encryption). This client speaks v1/v2c only, where privacy does not apply:
    /// BulkWalk accepts only null here.
    /// </summary>
    public interface IPrivacyProvider
    {
    }
}
