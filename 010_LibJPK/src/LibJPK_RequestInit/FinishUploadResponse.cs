/*
 * Holds five public string fields and no logic; the empty constructor leaves every field null
 * until it is assigned.
 */
namespace LibJPK.LibJPK_RequestInit
{
    public class FinishUploadResponse
    {
        public string Code;
        public string Description;
        public string Upo;
        public string Details;
        public string Timestamp;

        public FinishUploadResponse()
        {

        }
    }
}
