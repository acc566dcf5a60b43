// Stand-in for the maker's SDK: namespaces that the tool controls name in a using line and take nothing from. A
// namespace exists in an assembly only through a type, so each holds this marker.
namespace Telbezo.Palplus.Integration.Driver.Controls.Wizard
{
  internal static class NamespaceMarker
  {
  }
}

namespace Telbezo.Palplus.Integration.Driver.Controls.ToolControls.ViewModel.Base
{
  internal static class NamespaceMarker
  {
  }
}

namespace Telbezo.Palplus.Base.Collections
{
  internal static class NamespaceMarker
  {
  }
}

namespace Telbezo.Palplus.PalPlusApi.Sample
{
  internal static class NamespaceMarker
  {
  }
}
