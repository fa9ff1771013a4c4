// LibJPK (010) imports this namespace of the base library without using a member of it; a
// namespace exists for the compiler only while it holds a type, so it holds this marker.
// (Bramero.Base.Tools, which LibJPK imports too, holds PdfSign.)
namespace Bramero.Base.Service
{
    internal static class LibJPKImport { }
}
