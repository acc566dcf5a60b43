// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls.TrayConfigurations): the configuration of
// the tray controls, read from and written into the instrument model of its packet: the tray and rack item types, the
// tray holders and what each of their slots holds.
using System.Collections.Generic;
using System.Linq;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.PalPlusObjects.MachineObjects;

namespace Telbezo.Palplus.Integration.Driver.Controls.TrayConfigurations
{
  public class TrayConfiguration : ControlConfiguration
  {
    public IEnumerable<MachineObjectData> GetRackTypes()
    {
      return this.Objects(RackTypeRectangle.Description, RackTypeCustom.Description);
    }

    public IEnumerable<MachineObjectData> GetWellplateTypes()
    {
      return this.Objects(WellPlateTypeRectangle.Description, WellPlateTypeCustom.Description);
    }

    public IEnumerable<MachineObjectData> GetRackItemTypes()
    {
      return this.Objects(VialType.Description, LinerType.Description, TipType.Description);
    }

    public IEnumerable<TrayContainer> GetTrayContainers()
    {
      return this.Packet.Instrument.ModelObjects<TrayContainer>().ToList();
    }

    /// <summary>
    /// The cavities among a custom rack type's children.
    /// </summary>
    public IEnumerable<RackCavity> GetRackCavityDescription(IEnumerable<IMachineObjectData> children)
    {
      return children.Select(c => c.ToModelObject<RackCavity>()).Where(c => c != null).ToList();
    }

    public IEnumerable<WellPlateCavity> GetWellplateCavityDescription(IEnumerable<IMachineObjectData> children)
    {
      return children.Select(c => c.ToModelObject<WellPlateCavity>()).Where(c => c != null).ToList();
    }

    /// <summary>
    /// The slot's tray type and vial type (null when unset); the tray is the slot's own object.
    /// </summary>
    public void GetSlotConfiguration(MachineObjectReference slotReference, out MachineObjectReference trayType, out MachineObjectReference vialType, out IMachineObjectData tray)
    {
      var slot = this.Find(slotReference);
      trayType = slot.GetValue<MachineObjectReference>("TrayType");
      vialType = slot.GetValue<MachineObjectReference>("VialType");
      tray = slot;
    }

    public void SetSlotConfiguration(MachineObjectReference slotReference, MachineObjectReference trayType, MachineObjectReference vialType)
    {
      var slot = this.Find(slotReference);
      slot.SetValue("TrayType", trayType);
      slot.SetValue("VialType", vialType);
    }

    private MachineObjectData Find(MachineObjectReference reference)
    {
      return this.Packet.Instrument.Find(reference.ObjectId);
    }

    private IEnumerable<MachineObjectData> Objects(params IMachineObjectDescriptionData[] descriptions)
    {
      return this.Packet.Instrument.SelfAndDescendants().Where(o => descriptions.Any(d => d.Name == o.DescriptionName)).ToList();
    }
  }
}
