namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model
{
  /// <summary>
  /// Enumeration ConnectionTypes
  /// </summary>
  public enum ConnectionTypes
  {
    /// <summary>
    /// The sampler
    /// </summary>
    Sampler = 0,

    /// <summary>
    /// The pump
    /// </summary>
    Pump = 1,

    /// <summary>
    /// The loop
    /// </summary>
    Loop = 2,

    /// <summary>
    /// The column
    /// </summary>
    Column = 3,

    /// <summary>
    /// The waste
    /// </summary>
    Waste = 4,

    /// <summary>
    /// The detector
    /// </summary>
    Detector = 5
  }
}
