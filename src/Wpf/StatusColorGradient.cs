namespace Telbezo.Palplus.Integration.Controls.Wpf
{
  /// <summary>
  /// The WPF Status colors.
  /// </summary>
  public enum StatusColorGradient
  {
    /// <summary>
    /// The start color of the gradient.
    /// </summary>
    Start = 0,

    /// <summary>
    /// The stop color of the gradient.
    /// </summary>
    Stop = 1
  }
}
