// Stand-in for the maker's SDK (Telbezo.Palplus.Base.Units): a unit with its symbol and its linear conversion to SI.
namespace Telbezo.Palplus.Base.Units
{
  public class Unit
  {
    private readonly double factor;
    private readonly double offset;

    /// <summary>
    /// A value v in this unit is v * factor + offset in SI.
    /// </summary>
    public Unit(string unitSymbol, double factor, double offset = 0)
    {
      this.UnitSymbol = unitSymbol;
      this.factor = factor;
      this.offset = offset;
    }

    public string UnitSymbol { get; private set; }

    public double ConvertToSI(double value)
    {
      return value * this.factor + this.offset;
    }

    public double ConvertFromSI(double valueSI)
    {
      return (valueSI - this.offset) / this.factor;
    }

    public override string ToString()
    {
      return this.UnitSymbol;
    }
  }
}
