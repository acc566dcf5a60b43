// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls.Collectors): the rows the host collected
// for a control since its last update, in order.
using System.Collections.Generic;
using System.Linq;

namespace Telbezo.Palplus.Integration.Driver.Controls.Collectors
{
  public class ControlCollectorDataPackage
  {
    public ControlCollectorDataPackage(IEnumerable<ControlDataCollectorRow> rows)
    {
      this.Rows = rows.ToList();
    }

    public IReadOnlyList<ControlDataCollectorRow> Rows { get; private set; }
  }
}
