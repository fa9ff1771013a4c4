// Small replacement for #SNMP (Lextm.SharpSnmpLib), written for this suite with only the members
// Bramero.Messenger.Lib calls.
namespace Lextm.SharpSnmpLib
{
    /// <summary>
    /// A variable binding: an OID and its value.
    /// </summary>
    public sealed class Variable
    {
        /// <summary>
        /// A binding with a Null value, as sent in Get and walk requests.
        /// </summary>
        public Variable(ObjectIdentifier id)
            : this(id, new Null())
        {
        }

        public Variable(ObjectIdentifier id, ISnmpData data)
        {
            Id = id;
            Data = data;
        }

        public ObjectIdentifier Id { get; private set; }

        public ISnmpData Data { get; private set; }

        public override string ToString()
        {
            return string.Format("Variable: Id: {0}; Data: {1}", Id, Data);
        }
    }
}
