// LibJPK (010) imports these namespaces of the base library without using a member of them; a
// namespace exists for the compiler only while it holds a type, so each holds this marker.
namespace Bramero.Base.Service
{
    internal static class LibJPKImport { }
}

namespace Bramero.Base.Tools
{
    internal static class LibJPKImport { }
}
