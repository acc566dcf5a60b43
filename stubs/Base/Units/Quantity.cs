// Stand-in for the maker's SDK (Telbezo.Palplus.Base.Units): a value with its unit.
namespace Telbezo.Palplus.Base.Units
{
  public class Quantity
  {
    public Quantity(double valueUnit, Unit unit)
    {
      this.ValueUnit = valueUnit;
      this.Unit = unit;
    }

    public double ValueUnit { get; private set; }

    public Unit Unit { get; private set; }

    public double ValueSI
    {
      get { return this.Unit.ConvertToSI(this.ValueUnit); }
    }
  }
}
