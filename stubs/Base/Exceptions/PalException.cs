// Stand-in for the maker's SDK (Telbezo.Palplus.Base.Exceptions): the failure of an instrument model operation.
using System;

namespace Telbezo.Palplus.Base.Exceptions
{
  public class PalException : Exception
  {
    public PalException(string message)
      : base(message)
    {
    }
  }

  public class PalInvalidOperationException : PalException
  {
    public PalInvalidOperationException(string message)
      : base(message)
    {
    }
  }
}
