// The messenger (003, MessengerClients.cs) imports these namespaces of the tools library without using
// a member of them; a namespace exists for the compiler only while it holds a type, so each holds this marker.
namespace Bramero.Tools.ErrorCatch
{
    internal static class MessengerImport { }
}

namespace Bramero.Tools.Base
{
    internal static class MessengerImport { }
}
