// Stand-in for the maker's SDK (Telbezo.Palplus.Base.ParameterFramework): who a parameter is shown to.
using System;

namespace Telbezo.Palplus.Base.ParameterFramework
{
  [Flags]
  public enum ParameterVisibility
  {
    None = 0x0,
    Basic = 0x1
  }
}
