namespace Telbezo.Palplus.Integration.Controls.Base.Factory
{
  /// <summary>
  /// ToolUpdateSourceViewModel imports this namespace and takes nothing from it. A namespace exists in an assembly only
  /// through a type.
  /// </summary>
  internal static class NamespaceMarker
  {
  }
}
