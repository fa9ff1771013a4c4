// Bramero.Vision.Lib (004) imports these namespaces of the base library without using a member of
// them; a namespace exists for the compiler only while it holds a type, so each holds this marker.
namespace Bramero.Core
{
    internal static class VisionLibImport { }
}

namespace Bramero.Thrones
{
    internal static class VisionLibImport { }
}

namespace Bramero.Quasar
{
    internal static class VisionLibImport { }
}

namespace Bramero.Base.Core
{
    internal static class VisionLibImport { }
}

namespace Bramero.Base.DAL
{
    internal static class VisionLibImport { }
}

namespace Bramero.Base.Databases.MSSQL
{
    internal static class VisionLibImport { }
}

namespace Bramero.Base.DataTypes
{
    internal static class VisionLibImport { }
}

namespace Bramero.Base.DeBug
{
    internal static class VisionLibImport { }
}

namespace Bramero.Base.Extensions
{
    internal static class VisionLibImport { }
}

namespace Bramero.Base.Security
{
    internal static class VisionLibImport { }
}

namespace Bramero.Base.Web
{
    internal static class VisionLibImport { }
}

namespace Bramero.Base.Controls_v4.Support
{
    internal static class VisionLibImport { }
}
