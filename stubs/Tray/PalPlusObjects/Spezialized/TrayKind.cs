// Stand-in for the maker's SDK (Telbezo.Palplus.PalPlusObjects.Spezialized): the kinds of trays and how their positions
// are counted.
namespace Telbezo.Palplus.PalPlusObjects.Spezialized
{
  /// <summary>
  /// Each kind has two names: a rack is a Rectangle, a custom rack a Custom, and a well plate (also PCR rack) a
  /// WellPlateRectangle.
  /// </summary>
  public enum TrayKind
  {
    None,
    Rectangle,
    Custom,
    WellPlateRectangle,
    WellPlateCustom,
    Unkown,
    Rack = Rectangle,
    RackCustom = Custom,
    WellPlate = WellPlateRectangle,
    PCRRack = WellPlateRectangle
  }

  /// <summary>
  /// The values of a tray type's IndexingOrientation.
  /// </summary>
  public static class IndexingOrientation
  {
    /// <summary>
    /// Positions are counted along the rows.
    /// </summary>
    public const int RowMajor = 1;
  }
}
