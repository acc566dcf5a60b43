namespace Telbezo.Palplus.Integration.Controls.Base
{
  /// <summary>
  /// Enumeration SmartSyringeGroupEnumeration.
  /// </summary>
  [System.Flags]
  public enum SmartSyringeGroupEnumeration
  {
    /// <summary>
    /// The none
    /// </summary>
    None = 0x0,

    /// <summary>
    /// The general
    /// </summary>
    General = 0x1,

    /// <summary>
    /// The details
    /// </summary>
    Details = 0x2,

    /// <summary>
    /// All ..
    /// </summary>
    All = 0x3
  }
}
