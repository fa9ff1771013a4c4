// Bramero.Vision.Lib (004) imports these namespaces of the tools library without using a member of
// them; a namespace exists for the compiler only while it holds a type, so each holds this marker.
namespace Bramero.Tools.Client
{
    internal static class VisionLibImport { }
}

namespace Bramero.Tools.Mailer
{
    internal static class VisionLibImport { }
}
