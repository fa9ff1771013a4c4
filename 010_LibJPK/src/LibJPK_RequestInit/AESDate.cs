/*
 * Shares one key and one IV byte array across the whole process; both stay null until assigned.
 */
namespace LibJPK.LibJPK_RequestInit
{
    static public class AESDate
    {
        static public byte[] Key;
        static public byte[] IV;
    }
}
