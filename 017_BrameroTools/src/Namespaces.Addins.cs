// The add-in CheckWWW (005) imports this namespace of the tools library without using a member of it;
// a namespace exists for the compiler only while it holds a type, so it holds this marker.
namespace Bramero.Tools.Settings.Forms
{
    internal static class AddinsImport { }
}
