// Stand-in for the maker's SDK: namespaces that PalPlusControls names in a using line and takes nothing from. A
// namespace exists in an assembly only through a type, so each holds this marker.
namespace Telbezo.Palplus.Integration.Context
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
