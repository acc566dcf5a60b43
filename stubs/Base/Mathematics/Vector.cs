// Stand-in for the maker's SDK (Telbezo.Palplus.Base.Mathematics): the vector value type of parameters, such as the
// offsets of tray cavities.
using Telbezo.Palplus.Base.Units;

namespace Telbezo.Palplus.Base.Mathematics
{
  public class Vector
  {
    /// <summary>
    /// x and y in SI (metres).
    /// </summary>
    public Vector(double x, double y)
    {
      this.X = x;
      this.Y = y;
    }

    public double X { get; private set; }

    public double Y { get; private set; }

    public Quantity QuantityX
    {
      get { return new Quantity(this.X, UnitPool.GetUnit("m")); }
    }

    public Quantity QuantityY
    {
      get { return new Quantity(this.Y, UnitPool.GetUnit("m")); }
    }
  }
}
