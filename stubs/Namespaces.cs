// Stand-in for the maker's SDK: namespaces that PalPlusControls names in a using line and takes nothing from. A
// namespace exists in an assembly only through a type, so each holds this marker.
namespace Telbezo.Palplus.Integration.Context
{
  internal static class NamespaceMarker
  {
  }
}
