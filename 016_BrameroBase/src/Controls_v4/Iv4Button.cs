namespace Bramero.Base.Controls_v4
{
    /// <summary>The state of a button of a v4 form (implemented by web controls).</summary>
    public partial interface Iv4Button
    {
        bool v4ReadOnly { get; }
        bool v4Visible { get; }
        bool v4Validate { get; }
    }
}
