// Stand-in for the maker's SDK (Telbezo.Palplus.Base.ParameterFramework): how a parameter may be accessed.
using System;

namespace Telbezo.Palplus.Base.ParameterFramework
{
  [Flags]
  public enum ParameterAccessLevel
  {
    None = 0x0,
    ReadOnly = 0x1,
    ReadWrite = 0x2
  }
}
