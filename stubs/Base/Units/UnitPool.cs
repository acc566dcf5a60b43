// Stand-in for the maker's SDK (Telbezo.Palplus.Base.Units): the units known by their symbol.
using System;
using System.Collections.Generic;

namespace Telbezo.Palplus.Base.Units
{
  public static class UnitPool
  {
    private static readonly Dictionary<string, Unit> Units = new Dictionary<string, Unit>
    {
      { "m", new Unit("m", 1) },
      { "mm", new Unit("mm", 1e-3) },
      { "µL", new Unit("µL", 1e-9) },
      { "N", new Unit("N", 1) },
    };

    public static Unit GetUnit(string unitSymbol)
    {
      Unit unit;
      if (!Units.TryGetValue(unitSymbol, out unit))
      {
        throw new ArgumentException("Unknown unit " + unitSymbol, "unitSymbol");
      }

      return unit;
    }
  }
}
