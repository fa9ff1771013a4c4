namespace Bramero.Base.Controls.Support
{
    /// <summary>The style schema of a web page (VS_WebHeaders.SchemaID, by name or number).</summary>
    public enum GalroZaStyleSchema
    {
        GalroZaStyleSchema_3 = 3
    }
}
