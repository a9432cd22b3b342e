// Stand-in for the host IDE's SDK: the namespaces that the templates' usings name and whose
// members they don't call. An empty namespace exists only in the build that declares it, so
// src/Templates.csproj compiles this file as well.
namespace Artech.Architecture.Common.Collections
{
}
namespace Artech.Architecture.Common.Descriptors
{
}
namespace Artech.Architecture.Common.Services
{
}
namespace Artech.Genexus.Common.Objects
{
}
namespace Artech.Udm.Framework.References
{
}
namespace Artech.Packages.Patterns.UIMethodSupport
{
}
