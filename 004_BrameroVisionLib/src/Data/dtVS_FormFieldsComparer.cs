/*
 * Orders dtVS_FormFields objects for non-generic sorting, rejecting other argument types and
 * passing the ordering to dtVS_FormFields.CompareTo with the chosen comparison type.
 */
namespace Bramero.Vision.Lib.Data
{
    public class dtVS_FormFieldsComparer : System.Collections.IComparer
    {
        public enum ComparisonType
        {
            FieldID = 1
        }

        /// <summary>
        /// Defaults to 0, not FieldID, unless set before sorting, and is handed to CompareTo
        /// unchanged.
        /// </summary>
        public ComparisonType ComparisonMethod {
            get;
            set;
        }

        public int Compare(object x, object y)
        {
            dtVS_FormFields objA;
            // A null argument fails the is test, so it throws ArgumentException rather than
            // sorting first.
            if (x is dtVS_FormFields)
            {
                objA = x as dtVS_FormFields;
            }
            else
            {
                throw new System.ArgumentException("Object is not of type dtVS_FormFields.");
            }
            dtVS_FormFields objB;
            if (y is dtVS_FormFields)
            {
                objB = y as dtVS_FormFields;
            }
            else
            {
                throw new System.ArgumentException("Object is not of type dtVS_FormFields.");
            }
            return objA.CompareTo(objB, this.ComparisonMethod);
        }
    }
}
