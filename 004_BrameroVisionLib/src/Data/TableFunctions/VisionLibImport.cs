// Data/dtVS_Forms.cs imports the namespace Bramero.Vision.Lib.Data.TableFunctions, whose files were not
// shipped, without using a member of it; a namespace exists for the compiler only while it holds a
// type, so it holds this marker.
namespace Bramero.Vision.Lib.Data.TableFunctions
{
    internal static class VisionLibImport { }
}
