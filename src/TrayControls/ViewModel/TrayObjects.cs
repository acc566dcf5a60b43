/*
 * View-model objects for tray display. Position models one place in a tray, and RackItemType, with
 * VialType, LinerType and TipType, wraps the machine-object types that can sit in a rack. A
 * Position's tray, index, column and row are fixed at construction. Its container name, one-based
 * slot number, display name and consecutive index are all derived from the tray it belongs to. Its
 * selection, mark, vial state and history can change and are reported through Notify so that bound
 * views update. Two positions are equal when their container name, slot number and index match,
 * whatever object they are.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.PalPlusObjects.MachineObjects;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver;
using Telbezo.Palplus.Integration.Driver.Implementation;
using Telbezo.Palplus.Integration.Controls;
using Telbezo.Palplus.Presentation.Common;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel
{
    public class Position : ViewModelBase
    {
        private readonly int column;
        private readonly int row;
        /// <summary>
        /// The owning tray. Container, slot and consecutive-index members all dereference it.
        /// </summary>
        private readonly Tray tray;
        /// <summary>
        /// The position number within the tray, stored as given. DisplayName, ConcecutiveIndex and
        /// ToSamplePosition use it.
        /// </summary>
        private readonly int index;
        private VialStates vialState;
        private bool isSelected;
        private bool marked;

        /// <summary>
        /// Null until the first AddHistory. History returns it as is, so callers see null before
        /// then.
        /// </summary>
        private IList<SamplePositionHistory> history;
        /// <summary>
        /// The explicit choice. When it is null, the getter falls back to the last history entry.
        /// </summary>
        private SamplePositionHistory selectedHistoryEntry;

        public Position(Tray tray, int index, int column, int row)
        {
            this.index = index;
            this.tray = tray;
            this.column = column;
            this.row = row;
        }

        /// <summary>
        /// Looks up the slot with the tray's zero-based SlotIndex, but passes the one-based
        /// SlotIndex property to SamplePosition.From, along with the holder and tray references and
        /// Index. For a tray in the first slot this means GetSlot(0) and slot number 1.
        /// </summary>
        public ISamplePosition ToSamplePosition()
        {
            var holder = tray.Container;
            var slot = holder.GetSlot(tray.SlotIndex);
            return SamplePosition.From(holder.MachineObjectReference, slot.TrayMachineObject.GetReference(), SlotIndex, Index);
        }

        #region Mark property

        public bool IsMarked
        {
            get
            {
                return marked;
            }
            set
            {
                // Notifies only on a real change, so setting the current value raises nothing.
                if (value != marked)
                {
                    marked = value;
                    Notify("IsMarked");
                }
            }
        }

        #endregion

		#region History Properties

        public IEnumerable<SamplePositionHistory> History
        {
            get
            {
                return history;
            }
        }

        /// <summary>
        /// No-op when no history was ever added. The selected entry goes with the history.
        /// </summary>
        internal void ClearHistory()
        {
            if (history == null)
            {
                return;
            }

            history.Clear();
            Notify("History");
            // With the choice set to null and the list empty, the getter's LastOrDefault fallback
            // also reads null.
            SelectedHistoryEntry = null;
        }

        public SamplePositionHistory SelectedHistoryEntry
        {
            get 
            {
                // With no explicit choice, the newest entry is returned. If a caller sets null
                // while the history holds A and then B, the getter returns B.
                if (selectedHistoryEntry == null && history != null)
                {
                    return history.LastOrDefault();
                }
                return selectedHistoryEntry;
            }
            set
            {
                // Notifies on every set, even when the value is unchanged.
                selectedHistoryEntry = value;
                Notify("SelectedHistoryEntry");
            }
        }
        
        /// <summary>
        /// Created on first use as an ObservableCollection, notified as History, so bound lists
        /// follow additions. The new entry becomes the selected one.
        /// </summary>
        internal void AddHistory(SamplePositionHistory historyEntry)
        {
            if (history == null)
            {
                history = new ObservableCollection<SamplePositionHistory>();
                // History is notified only here, because the property now returns a new instance.
                // Later additions reach bindings through the collection's own change events.
                Notify("History");
            }

            this.history.Add(historyEntry);
            SelectedHistoryEntry = historyEntry;
        }
	
        #endregion

        #region VialState Property

        public VialStates VialState
        {
            get
            {
                return vialState;
            }
            set
            {
                // Same change-only notification as IsMarked.
                if (vialState != value)
                {
                    vialState = value;
                    Notify("VialState");
                }
            }
        }
	
        #endregion
        

        

        #region IsSelected

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // Same change-only notification as IsMarked.
                if (isSelected != value)
                {
                    isSelected = value;
                    Notify("IsSelected");
                }
            }
        }

        #endregion

        public int Index
        {
            get
            {
                return index;
            }
        }

        public int ConcecutiveIndex
        {
            get
            {
                // Adds Index to the first consecutive number that the holder's TraySourceViewModel
                // assigns to this tray's slot. For example, a slot starting at 48 with Index 5
                // gives 53.
                return this.tray.Container.TraySourceViewModel.GetStartingConcecutiveIndexOf(tray.Slot) + this.Index;
            }
        }

        public int Column
        {
            get
            {
                return column;
            }
        }

        public int Row
        {
            get
            {
                return row;
            }
        }

        public string ContainerName
        {
            get
            {
                return tray.Container.Name;
            }
        }

        public string DisplayName
        {
            get
            {
                // Joins the container name, "Slot", the one-based slot number and Index. For
                // example, container Tray1, first slot, index 5 gives "Tray1:Slot1:5". Equals
                // compares positions by this string.
                var b = new System.Text.StringBuilder();
                b.Append(ContainerName);
                b.Append(":Slot");
                b.Append(SlotIndex);
                b.Append(':');
                b.Append(Index);
                return b.ToString();
            }
        }

        public int SlotIndex
        {
            get
            {
                // Turns the tray's zero-based slot index into the one-based number used by
                // DisplayName and ToSamplePosition.
                return tray.SlotIndex + 1;
            }
        }

        #region Debugging

        /// <summary>
        /// Debug text. For example, column 2 and row 3 give "[Position: column=2, row=3]".
        /// </summary>
        public override string ToString()
        {
            var output = new System.Text.StringBuilder();
            output.Append("[");
            output.Append("Position: ");
            output.Append("column=");
            output.Append(Column);
            output.Append(", row=");
            output.Append(Row);
            output.Append("]");
            return output.ToString();
        }

        public override bool Equals(object obj)
        {
            var that = obj as Position;
            if (that == null)
            {
                return false;
            }
            // Separate Position objects are equal when their display names match.
            return that.DisplayName.Equals(this.DisplayName);
        }

        public override int GetHashCode()
        {
            // XORs the same three values that DisplayName is built from.
            return this.ContainerName.GetHashCode() ^ this.SlotIndex ^ this.Index;
        }

        #endregion
    }

    /// <summary>
    /// Common shape of items placed in a rack: a name, a diameter and a reference to the machine
    /// object.
    /// </summary>
    public abstract class RackItemType : ViewModelBase
    {
        public abstract string Name { get; }
        public abstract double Diameter { get; }
        public abstract MachineObjectReference MachineObjectReference { get; }
    }

    public class VialType : RackItemType
    {
        private readonly PalPlusObjects.MachineObjects.VialType vialTypeObject;
        private readonly double diameter;

        public VialType(PalPlusObjects.MachineObjects.VialType vialTypeObject)
        {
            // Null is rejected at construction, so the other members use the wrapped object
            // without checks.
            if (vialTypeObject == null)
            {
                throw new ArgumentNullException("vialTypeObject");
            }
            this.vialTypeObject = vialTypeObject;
            // The diameter is read once here. Name and MachineObjectReference query the wrapped
            // object on each call.
            diameter = vialTypeObject.Diameter.Value;
        }

        public override string Name
        {
            get { return vialTypeObject.Name; }
        }

        public override double Diameter
        {
            get { return diameter; }
        }

        public override MachineObjectReference MachineObjectReference
        {
            get { return vialTypeObject.GetReference(); }
        }

        public override string ToString()
        {
            var b = new System.Text.StringBuilder();
            b.Append("[VialType: ");
            b.Append(Name);
            b.Append(']');
            return b.ToString();
        }
    }
    /// <summary>
    /// Follows the same pattern as VialType, for liner types.
    /// </summary>
    public class LinerType : RackItemType
    {
        private readonly PalPlusObjects.MachineObjects.LinerType linerTypeObject;
        private readonly double diameter;

        public LinerType(PalPlusObjects.MachineObjects.LinerType linerTypeObject)
        {
            if (linerTypeObject == null)
            {
                throw new ArgumentNullException("vialTypeObject");
            }
            this.linerTypeObject = linerTypeObject;
            diameter = linerTypeObject.Diameter.Value;
        }

        public override string Name
        {
            get { return linerTypeObject.Name; }
        }

        public override double Diameter
        {
            get { return diameter; }
        }

        public override MachineObjectReference MachineObjectReference
        {
            get { return linerTypeObject.GetReference(); }
        }

        public override string ToString()
        {
            var b = new System.Text.StringBuilder();
            b.Append("[LinerType: ");
            b.Append(Name);
            b.Append(']');
            return b.ToString();
        }
    }
    /// <summary>
    /// Tip types carry no diameter here, so Diameter returns 0.
    /// </summary>
    public class TipType : RackItemType
    {
        private readonly PalPlusObjects.MachineObjects.TipType tipTypeObject;

        public TipType(PalPlusObjects.MachineObjects.TipType tipTypeObject)
        {
            if (tipTypeObject == null)
            {
                throw new ArgumentNullException("tipTypeObject");
            }
            this.tipTypeObject = tipTypeObject;
        }

        public override string Name
        {
            get { return tipTypeObject.Name; }
        }

        public override double Diameter
        {
            get { return 0; }
        }

        public MachineObjectReference RequiredRack
        {
            // Reads the tip type's RequiredRack value on each call.
            get { return tipTypeObject.RequiredRack.Value; }
        }

        public override MachineObjectReference MachineObjectReference
        {
            get { return tipTypeObject.GetReference(); }
        }

        public override string ToString()
        {
            var b = new System.Text.StringBuilder();
            b.Append("[TipType: ");
            b.Append(Name);
            b.Append(']');
            return b.ToString();
        }
    }
}
