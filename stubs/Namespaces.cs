// Stand-in for the maker's SDK: namespaces that PalPlusControls names in a using line and takes nothing from. A
// namespace exists in an assembly only through a type, so each holds this marker.
namespace Telbezo.Palplus.Integration.Context
{
  internal static class NamespaceMarker
  {
  }
}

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

namespace Telbezo.Palplus.Hardware
{
  internal static class NamespaceMarker
  {
  }
}

namespace Telbezo.Palplus.Presentation.Common
{
  internal static class NamespaceMarker
  {
  }
}

namespace Telbezo.Palplus.PalPlusObjects.Sampler
{
  internal static class NamespaceMarker
  {
  }
}

namespace Telbezo.Palplus.PalPlusObjects.Measurement
{
  internal static class NamespaceMarker
  {
  }
}

// Stand-in for the WPF Application Framework, which no registry here serves: PalPlusControls imports
// System.Waf.Applications and takes nothing from it.
namespace System.Waf.Applications
{
  internal static class NamespaceMarker
  {
  }
}
