// The add-in Printer (013) imports this namespace of the tools library without using a member of it;
// a namespace exists for the compiler only while it holds a type, so it holds this marker.
namespace Bramero.Tools.DataBase
{
    internal static class PrinterImport { }
}
