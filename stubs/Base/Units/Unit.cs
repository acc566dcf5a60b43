// Stand-in for the maker's SDK (Telbezo.Palplus.Base.Units): a unit with its symbol and its conversion to SI.
namespace Telbezo.Palplus.Base.Units
{
  public class Unit
  {
    private readonly double factor;

    /// <summary>
    /// A value v in this unit is v * factor in SI.
    /// </summary>
    public Unit(string unitSymbol, double factor)
    {
      this.UnitSymbol = unitSymbol;
      this.factor = factor;
    }

    public string UnitSymbol { get; private set; }

    public double ConvertToSI(double value)
    {
      return value * this.factor;
    }

    public double ConvertFromSI(double valueSI)
    {
      return valueSI / this.factor;
    }
  }
}
