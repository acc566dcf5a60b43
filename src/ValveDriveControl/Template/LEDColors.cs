namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.Template
{
  /// <summary>
  /// Enumeration LEDColors
  /// </summary>
  internal enum LEDColors
  {
    /// <summary>
    /// The off
    /// </summary>
    Off,

    /// <summary>
    /// The green
    /// </summary>
    Green,

    /// <summary>
    /// The blue
    /// </summary>
    Blue,

    /// <summary>
    /// The yellow
    /// </summary>
    Yellow,

    /// <summary>
    /// The red
    /// </summary>
    Red
  }
}
