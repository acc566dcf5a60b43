// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Exceptions): a resource of the driver that is not
// there when a control needs it.
using System;

namespace Telbezo.Palplus.Integration.Driver.Exceptions
{
  public class DriverResourceNotAvaiableException : Exception
  {
    public DriverResourceNotAvaiableException(string message)
      : base(message)
    {
    }
  }
}
