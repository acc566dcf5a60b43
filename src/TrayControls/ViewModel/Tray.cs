/*
 * Models a tray placed in a slot of a TrayHolder and builds its grid of Position objects from the
 * slot's TrayType. Rack, RackCustom, Wellplate and WellplateCustom only fix the reported TrayKind;
 * the layout and lookups in Tray itself follow the kind of the TrayType instead. UpdateInternal
 * rebuilds the position list whenever Update is called, numbering cavities by the type's indexing
 * orientation or taking custom cavities as configured, and GetPosition maps a column and row back
 * onto that list. Type, slot and label are read live through the container on each access, not
 * stored.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Implementation;
using Telbezo.Palplus.PalPlusObjects;
using Telbezo.Palplus.PalPlusObjects.Drivers.Valvedrive;
using Telbezo.Palplus.PalPlusObjects.MachineObjects;
using Telbezo.Palplus.PalPlusObjects.Sampler;
using Telbezo.Palplus.PalPlusObjects.Spezialized;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel
{
    public class Rack : Tray
    {
        public Rack(TrayHolder container, int slotIndex)
            : base(container, slotIndex)
        {
        }

        public override TrayKind TrayKind{get { return TrayKind.Rack;}}
    }

    public class RackCustom : Rack
    {
        public RackCustom(TrayHolder container, int slotIndex)
            : base(container, slotIndex)
        {
        }

        public override TrayKind TrayKind {get { return TrayKind.RackCustom; }}
    }

    public class Wellplate : Tray
    {
        public Wellplate(TrayHolder container, int slotIndex)
            : base(container, slotIndex)
        {
        }

        public override TrayKind TrayKind{ get { return TrayKind.WellPlate;}}
    }

    public class WellplateCustom : Wellplate
    {
        public WellplateCustom(TrayHolder container, int slotIndex)
            : base(container, slotIndex)
        {
        }

        public override TrayKind TrayKind {get { return TrayKind.WellPlateCustom; }}
    }

    public abstract class Tray : ViewModelBase
    {
        private readonly TrayHolder container;
        private readonly int slotIndex;

        public abstract TrayKind TrayKind { get; }

        private readonly ObservableCollection<Position> positions = new ObservableCollection<Position>();

        protected Tray(TrayHolder container, int slotIndex)
        {
            this.container = container;
            this.slotIndex = slotIndex;
            // Update runs inside the base constructor, so an override of UpdateInternal executes
            // before the derived constructor body.
            this.Update();
        }

        /// <summary>
        /// Zero-based index into the list as built by UpdateInternal; an index outside the list
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        protected internal Position this[int index]
        {
            get
            {
                return this.positions[index];
            }
        }

        protected void ClearPositions()
        {
            this.positions.Clear();
        }

        protected void AddPosition(Position position)
        {
            this.positions.Add(position);
        }

        protected void RemovePosition(Position position)
        {
            this.positions.Remove(position);
        }

        public Position GetPosition(int column, int row)
        {
            // An empty or untyped tray has no positions, so null is returned instead of indexing.
            if (this.IsEmpty)
            {
                return null;
            }

            // kind of a quick fix, i think its the easiest solution to not provide indexes
            // for custom trays from the config. As each path uses these indexes.
            if (this.TrayType.TrayKind == TrayKind.RackCustom ||
                this.TrayType.TrayKind == TrayKind.WellPlateCustom)
            {
                // Custom trays are searched by coordinates and give null when no cavity sits at
                // that column and row.
                return this.positions.FirstOrDefault(p => p.Column == column && p.Row == row);
            }

            // UpdateInternal fills the list row by row in both orientations.
            int index = column + (row * this.TrayType.Columns);

            // Example: with 12 columns, column 3 of row 2 gives list slot 27; the Position there
            // carries Index 28 in row-major order. Indices past the list end throw.
            return this[index];
        }

        public IEnumerable<Position> Positions
        {
            get { return this.positions; }
        }

        internal void Update()
        {
            this.UpdateInternal();
        }

        protected virtual void UpdateInternal()
        {
            // Positions are cleared first, so a tray whose type has gone away ends up with an
            // empty list and no Label notification.
            this.ClearPositions();

            if (this.TrayType == null)
                return;

            var tray = this.TrayType;

            if (tray.TrayKind == TrayKind.WellPlateCustom ||
                tray.TrayKind == TrayKind.RackCustom)
            {
                // Custom cavities are listed row by row, left to right, keeping the Index each
                // cavity was configured with.
                var all = tray.Cavities.OrderBy(p => p.Row).ThenBy(p => p.Column);

                foreach (var cavity in all)
                {
                    AddPosition(new Position(this, cavity.Index, cavity.Column, cavity.Row));
                }

 
            }
            else if (this.TrayType.IndexingOrientation == IndexingOrientation.RowMajor)
            {
                for (int r = 0; r < this.TrayType.Rows; r++)
                {
                    for (int c = 0; c < this.TrayType.Columns; c++)
                    {
                        // Row-major numbering is 1-based along each row: with 12 columns, column 0
                        // of row 1 gets Index 13.
                        int index = 1 + c + r * this.TrayType.Columns;
                        AddPosition(new Position(this, index, c, r));
                    }
                }
            }
            else
            {
                for (int r = 0; r < this.TrayType.Rows; r++)
                {
                    for (int c = 0; c < this.TrayType.Columns; c++)
                    {
                        // Column-major numbering runs down each column: with 8 rows, column 1 of
                        // row 0 gets Index 9, while the list itself is still filled row by row.
                        int index = 1 + r + c * this.TrayType.Rows;
                        AddPosition(new Position(this, index, c, r));
                    }
                }
            }

            // Label depends on the type and vial names, so bindings are told to reread it after
            // each rebuild.
            this.Notify("Label");
        }

        public TrayType TrayType
        {
            get
            {
                // Resolved through the container on each call; without a slot the type is null.
                var slot = this.Slot;
                if (slot != null)
                {
                    return slot.TrayType;
                }
                return null;
            }
        }

        public TraySlot Slot
        {
            get
            {
                if (this.container == null)
                {
                    return null;
                }

                return this.container.GetSlot(this);
            }
        }

        public int SlotIndex { get { return this.slotIndex; } }

        /// <summary>
        /// One-based number for display: SlotIndex 0 shows as 1, while a negative index is passed
        /// through unchanged.
        /// </summary>
        public int DisplayIndex
        {
            get
            {
                var index = SlotIndex;

                // it is actually not a slot. Do not add +1.
                if (index < 0)
                {
                    return index;
                }

                return index + 1;
            }
        }

        public TrayHolder Container
        {
            get { return this.container; }
        }

        public bool IsEmpty
        {
            get
            {
                // Both a missing type and the TrayType.None placeholder count as empty.
                return this.TrayType == null || this.TrayType == TrayType.None;
            }
        }

        public bool IsNotEmpty { get { return !this.IsEmpty; } }

        public string Label
        {
            get
            {
                // A null type passes this test, giving an empty first line; the second line is the
                // slot's vial type name or empty.
                if (this.TrayType != TrayType.None)
                {
                    var builder = new System.Text.StringBuilder();
                    builder.AppendLine(this.TrayType != null ? this.TrayType.Name : string.Empty);
                    builder.Append(Slot != null && Slot.VialType != null ? Slot.VialType.Name : string.Empty);
                    return builder.ToString();
                }
                else
                {
                    return "(no tray)";
                }
            }
        }

        public override string ToString()
        {
            // Yields text such as [Tray: slot=3] for SlotIndex 2.
            var builder = new System.Text.StringBuilder();
            builder.Append("[Tray: slot=");
            builder.Append(this.DisplayIndex);
            builder.Append(']');
            return builder.ToString();
        }
    }
}
