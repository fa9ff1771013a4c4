/*
 * Declares ISimple, a contract of two parameterless void methods, and two enumerations:
 * sSystemRegisterVar with sixteen members and eBlockType with seven. The file holds no logic and
 * no state.
 */
namespace Bramero.Vision.Lib
{
    using Bramero.Vision.Lib.Data;

    public interface ISimple {
        void UpdateMaster();
        void RegisterVariable();
    }
    public enum sSystemRegisterVar
    {
        I,
        TLDATEFROM,
        TLDATETO,
        TLMULTIPLIER,
        TLVIEWTYPE,
        TLDAYS,
        TLPRINT,
        TLSCALE,
        TLxxx,
        TLWORKFROM,
        TLWORKTO,
        TLDAYBEGINHOUR,
        TLDAYENDHOUR,
        TLCUSTOMWORKHOUR,
        TLSHOWEVENTHEADER,
        TLCELLWIDTH
    }
    public enum eBlockType
    {
        Source,
        Label,
        Tooltip,
        CustomValue,
        SourceTrans,
        SourceConfig,
        FormSize
    }
}
