/*
 * View model for one tray container. It creates a TraySlot for each child reference of the
 * container and keeps a parallel list of trays. Whenever a slot's tray type changes, Update walks
 * the slots in index order. It creates a Rack for each slot whose cumulative span still fits,
 * resets the rest to TrayType.None and re-filters every slot's type lists. The size properties use
 * fixed defaults when there is no tray and otherwise derive from the slots' tray types. They are
 * re-announced after each update.
 */
using System;
using System.Text;
using Telbezo.Palplus.Base;
using System.Linq;
using Telbezo.Palplus.PalPlusApi;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using Telbezo.Palplus.PalPlusObjects.MachineObjects;
using Telbezo.Palplus.Resources.ResourcesWpfMapper;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.TrayConfigurations;
using System.Windows;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel
{
    public class TrayHolder : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Source of the tray configuration, the rack type lists and per-slot settings; slots reach
        /// it through TraySourceViewModel.
        /// </summary>
        private readonly TrayViewModelBase traySourceViewModel;
        private readonly int slotCount;
        private readonly ObservableCollection<TraySlot> slots = new ObservableCollection<TraySlot>();
        private readonly ObservableCollection<Tray> trays = new ObservableCollection<Tray>();
        /// <summary>
        /// Set while Update runs, so that slot setters called from inside Update do not start a
        /// nested rebuild.
        /// </summary>
        private bool updating;
        private readonly TrayContainer modelObject;
        private BitmapSource icon;
        private Tray _selectedTray;
        /// <summary>
        /// Always overwritten in the constructor with 0.2571 divided by the slot count; with 3
        /// slots that is 0.0857.
        /// </summary>
        private readonly double slotSize = 0.2571;

        #endregion

        #region Constructors

        public TrayHolder(TrayViewModelBase traySourceViewModel, TrayContainer modelObject)
        {
            if (traySourceViewModel == null)
            {
                throw new ArgumentNullException("traySourceViewModel");
            }
            if (modelObject == null)
            {
                throw new ArgumentNullException("modelObject");
            }
            this.traySourceViewModel = traySourceViewModel;
            this.modelObject = modelObject;
            this.slotCount = modelObject.Children.Count();

            int index = 0;
            // Slot indexes follow the children's enumeration order from 0, so they are contiguous
            // and GetSlot(i) finds a slot for every i below SlotCount. The trays list gets one
            // null placeholder per slot until the first Update replaces it.
            foreach (MachineObjectReference childReference in modelObject.Children)
            {
                slots.Add(new TraySlot(this, childReference, index));
                this.trays.Add(null);
                index++;
            }

            // With no children this divides by zero, and because the operands are doubles the
            // result is positive infinity rather than an exception.
            this.slotSize = (0.2571) / this.SlotCount;
        }

        #endregion

        #region Properties

        #region MachineObjectReference

        public MachineObjectReference MachineObjectReference
        {

            get
            {
                return this.modelObject.GetReference();
            }
        }

        #endregion 

        #region Icon

        public BitmapSource Icon
        {
            get
            {
                if (icon == null)
                {
                    StringBuilder sb = new StringBuilder("Icon");
                    sb.Append(this.modelObject.MachineObjectDescription.Name);
                    // Drops the last 11 characters of "Icon" plus the description name before the
                    // image lookup. A description name shorter than 7 characters makes the length
                    // negative, and StringBuilder.ToString then throws
                    // ArgumentOutOfRangeException.
                    string name = sb.ToString(0, sb.Length - 11);
                    this.icon = TerminalImages.GetBitmapSource(name);
                }
                return icon;
            }
        }

        #endregion 

        #region Model

        internal TrayConfiguration Model
        {
            get { return this.traySourceViewModel.ControlConfiguration; }
        }

        #endregion 

        #region SourceModel

        internal TrayViewModelBase TraySourceViewModel
        {
            get { return this.traySourceViewModel; }
        }

        #endregion

        #region SelectedSlotXSize

        public double SelectedSlotLengthX
        {
            get
            {
                if (this.SelectedTray == null)
                {
                    return -1;
                }
                return this.SelectedTray.TrayType.LengthX;
            }
        }

        #endregion

        #region SelectedSlotYSize

        public double SelectedSlotLengthY
        {
            get
            {
                if (this.SelectedTray == null)
                {
                    return -1;
                }
                return this.SelectedTray.TrayType.LengthY;
            }
        }

        #endregion

        #region LengthX

        public double LengthX
        {
            get
            {
                // Without a tray a fixed width of 0.14 is used; otherwise the width is the widest
                // tray type over every slot.
                if (this.SelectedTray == null)
                {
                    return 0.14;
                }
                else
                {
                    double result = 0;

                    foreach (TraySlot slot in this.slots)
                    {
                        result = Math.Max(slot.TrayType.LengthX, result);
                    }

                    return result;
                }
            }
        }

        #endregion

        #region LengthY

        public double LengthY
        {
            get
            {
                // Since slotSize is 0.2571 / SlotCount, this is 0.0291 + 0.2571 = 0.2862 for any
                // nonzero slot count; with zero slots 0 times infinity gives NaN.
                if (this.SelectedTray == null)
                {
                    return 0.0291 + (this.SlotCount * slotSize);
                }
                else
                {
                    double result = 0;
                    int slotCount = 0;

                    // Adds tray heights in slot order and stops once the spans cover every slot.
                    // Example with 3 slots: spans 2 and 1 reach 3 after the second slot, so only
                    // those two heights are summed.
                    foreach (TraySlot slot in this.slots)
                    {
                        slotCount += slot.TrayType.SlotSpan;
                        result += slot.TrayType.LengthY;

                        if (slotCount >= this.slots.Count)
                        {
                            return result;
                        }
                    }

                    return result;
                }
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the trays list and prunes slots that no longer fit. TraySlot.TrayType's setter
        /// calls this. Resetting a slot to None below runs that setter again, and the updating flag
        /// turns that inner call into a no-op.
        /// </summary>
        internal void Update()
        {
            if (!updating)
            {
                try
                {
                    updating = true;

                    trays.Clear();

                    int usedCount = 0;
                    foreach (TraySlot slot in from slot in Slots orderby slot.Index select slot)
                    {
                        // An empty slot still occupies one position.
                        if (slot.TrayType == null || slot.TrayType == TrayType.None)
                        {
                            usedCount++;
                        }
                        else
                        {
                            usedCount += slot.TrayType.SlotSpan;
                        }
                        // usedCount only grows, so the fitting slots form a prefix and trays[i] is
                        // the Rack for slot i, which GetTray relies on. Example with 3 slots and
                        // spans 2, 2, 1: usedCount runs 2, 4, 5, so only slot 0 gets a Rack and
                        // slots 1 and 2 are reset to None.
                        if (usedCount <= SlotCount)
                        {
                            var tray = new Rack(this, slot.Index);
                            trays.Add(tray);
                        }
                        else
                        {
                            slot.TrayType = TrayType.None;
                        }
                        // Reassigns the slot's filters so its type lists reflect the new
                        // occupancy.
                        slot.Update();
                    }
                }
                finally
                {
                    // Cleared in finally so an exception in the loop does not block later updates;
                    // the size notifications are raised either way.
                    updating = false;
                    OnPropertyChanged("LengthY");
                    OnPropertyChanged("LengthX");
                }
            }
        }

        public int MaxCount
        {
            get
            {
                int result = 0;

                foreach (TraySlot slot in from slot in Slots orderby slot.Index select slot)
                {
                    result += slot.MaxCount;
                }
                return result;
            }
        }

        #region GetSlot
        public TraySlot GetSlot(Tray tray)
        {
            if (tray == null)
            {
                return null;
            }
            return this.slots.FirstOrDefault(slot => slot.Index == tray.SlotIndex);
        }

        public TraySlot GetSlot(int index)
        {
            return this.slots.FirstOrDefault(slot => slot.Index == index);
        }
        #endregion

        #region GetTray
        public Tray GetTray(int slotIndex)
        {
            // Out-of-range indexes return null instead of throwing; after Update this covers every
            // slot past the last fitting tray.
            if (0 <= slotIndex && slotIndex < this.trays.Count)
            {
                return this.trays[slotIndex];
            }
            return null;
        }
        #endregion

        #region Slots

        public IEnumerable<TraySlot> Slots
        {
            get { return this.slots; }
        }

        #endregion

        #region SelectedTray

        public Tray SelectedTray
        {
            get
            {
                // Lazily takes the first tray without raising a change notification. Before the
                // first Update that entry is a null placeholder, so the result stays null.
                if (_selectedTray == null)
                {
                    _selectedTray = this.trays.FirstOrDefault();
                }
                return _selectedTray;
            }
            set
            {
                if (_selectedTray != value)
                {
                    _selectedTray = value;
                    OnPropertyChanged(() => this.SelectedTray);
                }
            }
        }

        #endregion

        #region TraysOfSlots

        public IEnumerable<Tray> TraysOfSlots
        {
            get { return this.trays; }
        }


        #endregion 

        #region Name

        public string Name
        {
            get
            {
                return this.modelObject.Name;
            }
        }

        #endregion

        #region SlotCount

        public int SlotCount
        {
            get
            {
                return this.slotCount;
            }
        }

        #endregion

        #region IsInUse

        /// <summary>
        /// Reports whether slot index is covered by a tray starting in an earlier slot. Example:
        /// slot 0 spans 2, so IsInUse(1) sums 2 &gt; 1 and returns true, while IsInUse(2) gives 2
        /// &gt; 2, false. A null tray type adds 0, but TrayType.None adds its span of 1.
        /// </summary>
        public bool IsInUse(int index)
        {
            int currentSlots = 0;
            for (int i = 0; i < index; i++)
            {
                var tt = this.GetSlot(i).TrayType;
                currentSlots += tt == null ? 0 : tt.SlotSpan;
            }
            return currentSlots > index;
        }

        #endregion 

        public override String ToString()
		{
            StringBuilder sb = new StringBuilder();
            sb.Append("[TrayHolder: ");
            sb.Append(this.modelObject.Name);
            sb.Append(']');
            return sb.ToString();
        }

        #endregion
    }
}
