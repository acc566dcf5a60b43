namespace Telbezo.Palplus.Integration.Controls
{
  /// <summary>
  /// The WPF SelectionMode.
  /// </summary>
  public enum SelectionMode
  {
    /// <summary>
    /// The columns will be selected by clicking the area inbetween the row.
    /// </summary>
    Point,

    /// <summary>
    /// The columns will be selected by clicking the whole area.
    /// </summary>
    Area
  }
}
