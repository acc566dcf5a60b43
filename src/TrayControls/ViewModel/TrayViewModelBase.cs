/*
 * Shared base for tray view models: it loads tray types, rack item types and tray holders from the
 * control configuration, holds the list of processing entries with their selection state, and
 * resolves positions by holder name, slot and cavity number. LoadModelFromControlConfiguration
 * rebuilds every collection from scratch and restores the selected holder by name, while
 * SaveModelIntoControlConfiguration pushes slot changes back. Derived view models fill
 * processingEntries and can call UpdateEntryIndices to number them. Collections are exposed as
 * IEnumerable while subclasses edit the protected ObservableCollection fields.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.TrayConfigurations;
using Telbezo.Palplus.Integration.Driver.Implementation;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.PalPlusObjects;
using Telbezo.Palplus.PalPlusObjects.MachineObjects;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel
{
    public abstract class TrayViewModelBase : ControlViewModelBase<TrayConfiguration>
    {
        /// <summary>
        /// These collections are created once and afterwards only cleared and refilled, so bindings
        /// to them stay valid across reloads.
        /// </summary>
        protected readonly ObservableCollection<TrayHolder> holders;
        protected readonly ObservableCollection<TrayType> rackTypes;
        protected readonly ObservableCollection<RackItemType> rackItemTypes;

        protected TrayViewModelBase()
        {
            rackTypes = new ObservableCollection<TrayType>();
            rackItemTypes = new ObservableCollection<RackItemType>();
            holders = new ObservableCollection<TrayHolder>();
        }

        protected ProcessingEntry GetStartPositionShortestX(IEnumerable<ProcessingEntry> sequence)
        {
            // Entry with the lowest row, ties broken by lowest column; null for an empty sequence.
            return sequence.OrderBy(p => p.Position.Row).ThenBy(p => p.Position.Column).FirstOrDefault();
        }

        protected ProcessingEntry GetStartPositionShortestY(IEnumerable<ProcessingEntry> sequence)
        {
            // Entry with the lowest column, ties broken by lowest row; null for an empty sequence.
            return sequence.OrderBy(p => p.Position.Column).ThenBy(p => p.Position.Row).FirstOrDefault();
        }

        protected internal override void SaveModelIntoControlConfiguration()
        {
            foreach (var holder in Holders)
            {
                foreach (var slot in holder.Slots)
                {
                    // Every slot of every holder applies its pending changes.
                    slot.ApplyChanges();
                }
            }
        }

        public IEnumerable<TrayType> RackTypes
        {
            get { return rackTypes; }
        }

        public IEnumerable<RackItemType> RackItemTypes
        {
            get { return rackItemTypes; }
        }

        protected internal override void LoadModelFromControlConfiguration()
        {
            // Only the name survives the reload, since all holder objects are recreated below.
            string previouseSelectedHolder = null;
            if (SelectedHolder != null)
            {
                previouseSelectedHolder = SelectedHolder.Name;
            }

            holders.Clear();
            rackTypes.Clear();
            rackItemTypes.Clear();
            processingEntries.Clear();

            // TrayType.None always comes first in RackTypes, ahead of every configured type.
            rackTypes.Add(TrayType.None);

            foreach (var machineObjectData in ControlConfiguration.GetRackTypes())
            {
                // Each entry is tried as a rectangular type first, then as custom; if the
                // rectangular conversion succeeds the custom one is ignored, and an entry matching
                // neither is skipped.
                var asRect = machineObjectData.ToModelObject<RackTypeRectangle>();
                var asCustom = machineObjectData.ToModelObject<RackTypeCustom>();

                if (asRect != null)
                {
                    var model = new TrayType(asRect);
                    rackTypes.Add(model);
                }
                else if (asCustom != null)
                {
                    var model = new TrayType(asCustom);
                    // All cavities are added before SetCavitiyColumnAndRow is called once on the
                    // complete set.
                    var cavities = ControlConfiguration.GetRackCavityDescription(((MachineObjectData)asCustom).Children);

                    foreach (var cavity in cavities)
                    {
                        model.AddCavity(cavity);
                    }
                    model.SetCavitiyColumnAndRow(); 
                    rackTypes.Add(model);
                }
            }

            foreach (var machineObjectData in ControlConfiguration.GetWellplateTypes())
            {
                // Well plate types go through the same rectangular-then-custom test and land in
                // the same rackTypes list as racks.
                var asRect = machineObjectData.ToModelObject<WellPlateTypeRectangle>();
                var asCustom = machineObjectData.ToModelObject<WellPlateTypeCustom>();

                if (asRect != null)
                {
                    var model = new TrayType(asRect);
                    rackTypes.Add(model);
                }
                else if (asCustom != null)
                {
                    var model = new TrayType(asCustom);
                    var cavities = ControlConfiguration.GetWellplateCavityDescription(((MachineObjectData)asCustom).Children);

                    foreach (var cavity in cavities)
                    {
                        model.AddCavity(cavity);
                    }

                    model.SetCavitiyColumnAndRow(); 
                    rackTypes.Add(model);
                }
            }

            foreach (var machineObjectData in ControlConfiguration.GetRackItemTypes())
            {
                // Item types are tried as liner, then vial, then tip; the first successful
                // conversion wins and an entry matching none is dropped.
                var l = ((IMachineObjectData)machineObjectData).ToModelObject<Telbezo.Palplus.PalPlusObjects.MachineObjects.LinerType>();
                if (l != null)
                {
                    var model = new LinerType(l);
                    rackItemTypes.Add(model);
                }
                else
                {
                    var v = ((IMachineObjectData)machineObjectData).ToModelObject<Telbezo.Palplus.PalPlusObjects.MachineObjects.VialType>();
                    if (v != null)
                    {
                        var model = new VialType(v);
                        rackItemTypes.Add(model);
                    }
                    else
                    {
                        var t = ((IMachineObjectData)machineObjectData).ToModelObject<Telbezo.Palplus.PalPlusObjects.MachineObjects.TipType>();
                        if (t != null)
                        {
                            var model = new TipType(t);
                            rackItemTypes.Add(model);
                        }
                    }
                }
            }

            if (ControlConfiguration != null)
            {
                var trayContainers1 = ControlConfiguration.GetTrayContainers();
                // Null containers are skipped and holders are ordered by their machine object
                // name, which sets the order of Holders.
                var trayContainers = trayContainers1.Where(o => o != null).OrderBy(o => ((IMachineObjectData)o).Name);
                foreach (var container in trayContainers)
                {
                    var model = new TrayHolder(this, container);
                    holders.Add(model);
                }
            }

            // Holders are updated only after the whole list exists and after rackTypes and
            // rackItemTypes, which GetSlotConfiguration searches, are filled.
            foreach (var trayHolder in holders)
            {
                trayHolder.Update();
            }

            if (previouseSelectedHolder != null)
            {
                // If the previously selected name no longer exists, the fallback below picks the
                // first holder, or null when none were loaded.
                SelectedHolder = holders.FirstOrDefault(h => h.Name == previouseSelectedHolder);
            }
            if (SelectedHolder == null)
            {
                SelectedHolder = holders.FirstOrDefault();
            }
        }

        public int GetStartingConcecutiveIndexOf(TraySlot aTray)
        {
            // Example: one earlier holder with MaxCount 96 and one preceding slot with MaxCount 24
            // in the tray's own holder give 120, the zero-based offset of the tray's first
            // position.
            int index = 0;
            foreach (var holder in Holders)
            {
                // If aTray.Holder is not in Holders, this loop sums MaxCount of every holder.
                if (holder == aTray.Holder)
                {
                    break;
                }
                index += holder.MaxCount;
            }

            foreach (var slot in aTray.Holder.Slots)
            {
                if (slot == aTray)
                {
                    break;
                }
                index += slot.MaxCount;
            }

            return index;
        }

        protected void UpdateEntryIndices()
        {
            // Entries are numbered from 1 in list order, so the third entry gets EntryIndex 3;
            // only changed numbers raise notification.
            int index = 1;
            foreach (var processingEntry in processingEntries)
            {
                processingEntry.EntryIndex = index++;
            }
        }

        protected readonly ObservableCollection<ProcessingEntry> processingEntries = new ObservableCollection<ProcessingEntry>();

        protected bool HasSelectedEntries
        {
            get
            {
                // False for an empty list; stops at the first selected entry.
                foreach (var processingEntry in processingEntries)
                {
                    if (processingEntry.IsSelected)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private bool selecting;

        public bool Selecting
        {
            get { return this.selecting; }
            set
            {
                // Turning selection on clears every entry's IsSelected, which also unmarks the
                // positions; turning it off keeps selections. No change notification is raised.
                this.selecting = value;
                if (value)
                {
                    foreach (var processingEntry in ProcessingEntries)
                    {
                        processingEntry.IsSelected = false;
                    }
                }
            }
        }

        private Position selectedPosition;

        public Position SelectedPosition
        {
            get
            {
                return this.selectedPosition;
            }
            set
            {
                // Notifies on every assignment, even when the value is unchanged, unlike
                // SelectedEntry and SelectedHolder.
                this.selectedPosition = value;
                this.Notify("SelectedPosition");
            }
        }

        public IEnumerable<ProcessingEntry> ProcessingEntries
        {
            get { return processingEntries; }
        }

        protected ProcessingEntry selectedEntry;

        public ProcessingEntry SelectedEntry
        {
            get { return this.selectedEntry; }
            set
            {
                if (this.selectedEntry != value)
                {
                    this.selectedEntry = value;
                    this.Notify("SelectedEntry");
                }
            }
        }

        protected TrayHolder selectedHolder;

        public TrayHolder SelectedHolder
        {
            get { return this.selectedHolder; }
            set
            {
                if (this.selectedHolder != value)
                {
                    this.selectedHolder = value;
                    this.OnPropertyChanged(() => this.SelectedHolder);
                }
            }
        }

        public Position GetPosition(string objectName, int slotIndex, int index)
        {
            // Holder names are compared with string.Equals, so the match is ordinal and
            // case-sensitive.
            var item = this.Holders.FirstOrDefault(t => t.Name.Equals(objectName));
            if (item == null)
            {
                return null;
            }

            // slotIndex is matched against DisplayIndex, so 1 selects the tray with SlotIndex 0.
            Tray tray = item.TraysOfSlots.FirstOrDefault(s => s.DisplayIndex == slotIndex);
            if (tray == null)
            {
                return null;
            }

            // Cavity numbers start at 1; a zero or negative index returns null without searching.
            if (index < 1)
            {
                return null;
            }

            // Matches the cavity number, not the list position; null when the tray has no such
            // cavity.
            var position = tray.Positions.FirstOrDefault(p => p.Index == index);
            return position;
        }

        public Position GetPosition(string vialLocation)
        {
            string name;
            int slotIndex;
            int index;
            // A location string that does not parse returns null, as does any lookup that finds
            // nothing.
            if (SamplePosition.ParseVialLocation(vialLocation, out name, out slotIndex, out index))
            {
                return this.GetPosition(name, slotIndex, index);
            }
            return null;
        }

        public IEnumerable<TrayHolder> Holders
        {
            get { return this.holders; }
        }

        public void GetSlotConfiguration(Telbezo.Palplus.Base.MachineObjectReference slotReference, out TrayType trayType, out RackItemType rackItemType, out IMachineObjectData tray)
        {
            Telbezo.Palplus.Base.MachineObjectReference rackTypeObject;
            Telbezo.Palplus.Base.MachineObjectReference vialTypeObject;
            // The configuration yields references for the slot's rack type and vial type and hands
            // the tray data straight through to the caller.
            ControlConfiguration.GetSlotConfiguration(slotReference, out rackTypeObject, out vialTypeObject, out tray);
            // Types without a reference are skipped; an unknown rack type becomes TrayType.None.
            trayType = rackTypes.FirstOrDefault(candidate => candidate.MachineObjectReference != null && candidate.MachineObjectReference.Equals(rackTypeObject)) ?? TrayType.None;
            // An unmatched item type leaves rackItemType null rather than a placeholder.
            rackItemType = rackItemTypes.FirstOrDefault(candidate => candidate.MachineObjectReference.Equals(vialTypeObject));
        }
    }
}
