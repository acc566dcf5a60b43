// Stand-in for the maker's SDK (Telbezo.Palplus.Base.ParameterFramework): the arguments of a parameter value change.
using System;

namespace Telbezo.Palplus.Base.ParameterFramework
{
  public class ParameterValueChangedEventArgs : EventArgs
  {
  }
}
