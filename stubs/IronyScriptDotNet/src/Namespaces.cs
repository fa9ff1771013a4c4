// Part of the IronyScriptDotNet stand-in (see Script.cs). Bramero.Vision.Lib imports this namespace of
// the library (Data/dtVS_FormFields.cs) without using a member of it; a namespace exists for the
// compiler only while it holds a type, so it holds this marker.
namespace IronyScriptDotNet.lib.misc
{
    internal static class VisionLibImport { }
}
