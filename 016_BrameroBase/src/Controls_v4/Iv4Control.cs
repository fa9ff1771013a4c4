namespace Bramero.Base.Controls_v4
{
    /// <summary>The state of an input control of a v4 form (implemented by web controls).</summary>
    public partial interface Iv4Control
    {
        bool v4ReadOnly { get; }
        bool v4Visible { get; }
        bool v4Require { get; }
        string v4Format { get; }
    }
}
