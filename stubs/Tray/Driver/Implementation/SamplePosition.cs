// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Implementation): a sample position and its vial
// location, the text "Holder:SlotN:Index" (e.g. "Tray1:Slot2:15") that names it in collected data.
using System;
using Telbezo.Palplus.Base;

namespace Telbezo.Palplus.Integration.Driver.Implementation
{
  public class SamplePosition : ISamplePosition
  {
    private SamplePosition(IModuleReference holder, IModuleReference tray, int slotIndex, int index)
    {
      this.Holder = holder;
      this.Tray = tray;
      this.SlotIndex = slotIndex;
      this.Index = index;
    }

    public IModuleReference Holder { get; private set; }

    public IModuleReference Tray { get; private set; }

    public int SlotIndex { get; private set; }

    public int Index { get; private set; }

    public static ISamplePosition From(MachineObjectReference holder, MachineObjectReference tray, int slotIndex, int index)
    {
      return new SamplePosition(new ModuleReference(holder), new ModuleReference(tray), slotIndex, index);
    }

    /// <summary>
    /// False when the text is not "Holder:SlotN:Index" with whole numbers N and Index.
    /// </summary>
    public static bool ParseVialLocation(string vialLocation, out string name, out int slotIndex, out int index)
    {
      var parts = (vialLocation ?? string.Empty).Split(':');
      name = parts[0];
      slotIndex = 0;
      index = 0;
      return parts.Length == 3 && parts[1].StartsWith("Slot") && int.TryParse(parts[1].Substring(4), out slotIndex) && int.TryParse(parts[2], out index);
    }

    private class ModuleReference : IModuleReference
    {
      public ModuleReference(MachineObjectReference reference)
      {
        this.ObjectId = reference.ObjectId;
        this.Name = reference.ObjectName;
      }

      public Guid ObjectId { get; private set; }

      public string Name { get; private set; }
    }
  }
}
