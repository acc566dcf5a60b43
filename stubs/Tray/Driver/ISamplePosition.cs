// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver): a sample position as the host names it, and the
// references it is made of.
using System;

namespace Telbezo.Palplus.Integration.Driver
{
  public interface IModuleReference
  {
    Guid ObjectId { get; }

    string Name { get; }
  }

  /// <summary>
  /// A vial place: position Index (one-based) of the tray in slot SlotIndex (one-based) of the tray holder Holder.
  /// </summary>
  public interface ISamplePosition
  {
    IModuleReference Holder { get; }

    IModuleReference Tray { get; }

    int SlotIndex { get; }

    int Index { get; }
  }
}
