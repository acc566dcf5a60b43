// Stand-in for the maker's SDK: namespaces that the tray controls name in a using line and take nothing from. A
// namespace exists in an assembly only through a type, so each holds this marker.
namespace Telbezo.Palplus.Hardware
{
  internal static class TrayNamespaceMarker
  {
  }
}

namespace Telbezo.Palplus.Presentation.Common
{
  internal static class TrayNamespaceMarker
  {
  }
}

namespace Telbezo.Palplus.PalPlusObjects.Sampler
{
  internal static class TrayNamespaceMarker
  {
  }
}

namespace Telbezo.Palplus.PalPlusObjects.Measurement
{
  internal static class TrayNamespaceMarker
  {
  }
}
