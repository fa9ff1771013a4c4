namespace Bramero.Base.Controls_v4
{
    /// <summary>The client-side validation entry of one control of a v4 form.</summary>
    public partial class v4ControlOptions
    {
        public string ControlID { get; set; }
        public string ControlName { get; set; }
        public string ValidRules { get; set; }
        public string ValidMessages { get; set; }
        public string FormID { get; set; }
    }
}
