/*
 * Holds a field identifier with a value, and counts two instances equal when both parts match.
 */
using System;
using Bramero.Tools;
using Bramero.Thrones;
using Bramero.Quasar;
using Bramero.Base.DAL;
namespace Bramero.Vision.Lib
{ 
    [Serializable]
    public struct Filters
    {
        private string FieldID;
        private object Value;
        public Filters(string _FieldID, object _Value)
        {
            this.FieldID = _FieldID;
            this.Value = _Value;
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Rejects any other runtime type before the casts below.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
             if (((Filters) obj).FieldID != this.FieldID)
            {
                return false;
            }
             // object.Equals counts two null values as equal and otherwise calls the stored
             // value's own Equals.
             if (! object.Equals(this.Value, ((Filters) obj).Value))
            {
                return false;
            }
            return true;
        }
    }

}
