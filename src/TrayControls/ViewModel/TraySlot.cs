/*
 * View model for one position of a TrayHolder. It holds the tray type and vial type chosen for its
 * slot reference and exposes per-slot filtered views of the available rack and rack item types.
 * Setting TrayType picks a compatible vial, marks the slot modified and asks the holder to
 * rebuild. The holder then calls Update here to re-filter both lists against the new occupancy.
 * ApplyChanges writes the choice back to the configuration model only when something changed.
 */
using System;
using System.Text;
using Telbezo.Palplus.Base;
using System.ComponentModel;
using Telbezo.Palplus.PalPlusObjects.MachineObjects;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.TrayConfigurations;
using Telbezo.Palplus.PalPlusObjects;
using Telbezo.Palplus.PalPlusObjects.Spezialized;
using System.Windows.Data;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel
{
    public class TraySlot : ViewModelBase
    {
        #region Fields

        private readonly ICollectionView matchingTrayTypes;
        private readonly ICollectionView matchingRackItemTypes;
        private readonly int index;
        private readonly TrayHolder holder;
        private readonly MachineObjectReference slotReference;
        private readonly IMachineObjectData trayMachineObject;
        private RackItemType vialType;
        private TrayType trayType;
        /// <summary>
        /// Set by the TrayType and VialType setters and cleared by ApplyChanges; nothing is written
        /// back while it is false.
        /// </summary>
        private bool modified;
        private bool canSelectTrayType;
        private CollectionViewSource rackTypeViewSource;
        private CollectionViewSource rackItemTypeViewSource;

        #endregion

        #region Constructors

        public TraySlot(
                TrayHolder holder,
                MachineObjectReference slotReference,
                int index)
        {
            if (holder == null)
            {
                throw new ArgumentNullException("holder");
            }
            if (slotReference == null)
            {
                throw new ArgumentNullException("slotReference");
            }
            this.index = index;
            this.holder = holder;
            this.slotReference = slotReference;
            // Loads the initial tray type, vial type and machine object straight into the fields,
            // bypassing the setters, so loading neither marks the slot modified nor triggers a
            // holder update.
            holder.TraySourceViewModel.GetSlotConfiguration(slotReference, out trayType, out vialType, out trayMachineObject);

            // Each slot wraps the shared type lists in its own CollectionViewSource, so the
            // filters set in Update apply to this slot's views.
            this.rackTypeViewSource = new CollectionViewSource() { Source = holder.TraySourceViewModel.RackTypes };
            this.matchingTrayTypes = rackTypeViewSource.View;
            this.rackItemTypeViewSource = new CollectionViewSource() { Source = holder.TraySourceViewModel.RackItemTypes };
            this.matchingRackItemTypes = rackItemTypeViewSource.View;
        }

        #endregion

        #region Properties

        public MachineObjectReference MachineObjectReference
        {
            get { return this.slotReference; }
        }

        public IMachineObjectData TrayMachineObject
        {
            get { return this.trayMachineObject; }
        }

        public TrayConfiguration Model
        {
            get { return this.holder.Model; }
        }

        /// <summary>
        /// Until this first runs, the views are unfiltered. Reassigning Filter makes each view
        /// re-evaluate every item against this slot's current tray type and the holder's occupancy.
        /// </summary>
        internal void Update()
        {
            this.matchingTrayTypes.Filter =
                o => CheckTrayType(o as TrayType);

            this.matchingRackItemTypes.Filter =
                o => CheckRackItemType(o as RackItemType);
        }

        /// <summary>
        /// Nothing fits when there is no tray type, the None type or a rectangular well plate. A
        /// tip type naming a required rack matches only that rack by object id. Anything else
        /// matches when the diameters differ by less than 0.002: with a vial diameter of 0.012, a
        /// candidate of 0.0135 passes and one of 0.0145 does not.
        /// </summary>
        private bool CheckRackItemType(RackItemType rackItemTypeCandidate)
        {
            if (rackItemTypeCandidate == null || this.trayType == null || this.trayType == TrayType.None || this.trayType.TrayKind == TrayKind.WellPlateRectangle)
            {
                return false;
            }

            var tipType = rackItemTypeCandidate as TipType;
            if (tipType != null && tipType.RequiredRack != null && this.trayType.MachineObjectReference != null)
            {
                return this.trayType.MachineObjectReference.ObjectId == tipType.RequiredRack.ObjectId;
            }

            return Math.Abs(this.trayType.VialDiameter - rackItemTypeCandidate.Diameter) < 0.002;
        }

        public bool CanSelectTrayType
        {
            get
            {
                return this.canSelectTrayType;
            }
            set
            {
                canSelectTrayType = value;
                OnPropertyChanged("CanSelectTrayType");
            }
        }

        /// <summary>
        /// True only for rectangular or custom racks; well plates and None give false.
        /// </summary>
        public bool CanSelectVialType
        {
            get
            {
                return this.TrayType != null &&
                    (this.TrayType.TrayKind == TrayKind.Rectangle || this.TrayType.TrayKind == TrayKind.Custom);
            }
        }

        /// <summary>
        /// None and null are always offered so a slot can be cleared. Any other type must fit in
        /// the slots from Index to the end, and this slot must not be covered by an earlier tray;
        /// with 4 slots, slot 2 accepts spans up to 2.
        /// </summary>
        private bool CheckTrayType(TrayType trayTypeCandidate)
        {
            if (trayTypeCandidate == null || trayTypeCandidate == TrayType.None)
            {
                return true;
            }
            return
                trayTypeCandidate.SlotSpan <= this.holder.SlotCount - this.Index &&
                !this.holder.IsInUse(this.Index);
        }

        #region Holder

        public TrayHolder Holder
        {
            get { return this.holder; }
        }

        #endregion

        #region MachingTrayTypes

        public ICollectionView MatchingTrayTypes
        {
            get { return this.matchingTrayTypes; }
        }

        #endregion

        #region MatchingVialTypes

        public ICollectionView MatchingVialTypes
        {
            get { return this.matchingRackItemTypes; }
        }

        #endregion

        #region Index

        public int Index
        {
            get { return this.index; }
        }

        #endregion

        #region Tray

        public Tray Tray
        {
            get { return this.Holder.GetTray(this.index); }
        }

        #endregion

        #region TrayType

        public TrayType TrayType
        {
            get { return this.trayType; }
            set
            {
                // Reference comparison, so assigning the same instance again does nothing.
                if (this.trayType != value)
                {
                    // Captured before the change so the current vial can be kept if it still suits
                    // the new tray.
                    var oldRackItemType = this.VialType;
                    this.trayType = value;
                    this.Notify("TrayType");
                    this.Notify("CanSelectVialType");
                    RackItemType newRackItemType = null;
                    // If the new kind takes no vials, the vial becomes null. Otherwise the old
                    // vial is kept when it passes CheckRackItemType. Failing that, the first
                    // passing entry of RackItemTypes is used, or null when none passes.
                    if (CanSelectVialType)
                    {
                        newRackItemType = oldRackItemType;
                        if (!CheckRackItemType(newRackItemType))
                        {
                            foreach (RackItemType rackItemType in holder.TraySourceViewModel.RackItemTypes)
                            {
                                if (CheckRackItemType(rackItemType))
                                {
                                    newRackItemType = rackItemType;
                                    break;
                                }
                            }
                        }
                    }
                    // Assigned before holder.Update, so the VialType setter still sees the
                    // holder's tray list from before this change.
                    this.VialType = newRackItemType;

                    this.modified = true;
                    // Rebuilds the holder's trays, which may reset later slots to None, and
                    // re-filters every slot's lists.
                    this.holder.Update();
                }
            }
        }

        #endregion

        #region VialType

        public RackItemType VialType
        {
            get { return this.vialType; }
            set
            {
                if (this.vialType != value)
                {
                    this.vialType = value;

                    var tray = this.Tray;
                    if (tray != null)
                    {
                        // If the tray's container maps it to a different slot, that slot receives
                        // the same vial; the tray is then refreshed.
                        var currentSlot = tray.Container.GetSlot(tray);
                        if (currentSlot != this)
                        {
                            currentSlot.VialType = value;
                        }
                        tray.Update();
                    }

                    this.modified = true;
                    this.Notify("VialType");
                }
            }
        }

        #endregion 

        public int MaxCount
        {
            get
            {
                // No tray type gives 0; None also gives 0 because it has 0 columns and 0 rows.
                if (this.TrayType == null)
                {
                    return 0;
                }
                return this.TrayType.Columns * this.TrayType.Rows;
            }
        }

        /// <summary>
        /// Passes null for a missing type. TrayType.None also yields a null reference, since it
        /// wraps no machine object. Clearing modified makes repeated calls no-ops until the next
        /// change.
        /// </summary>
        public void ApplyChanges()
        {
            if (this.modified)
            {
                var trayTypeReference = this.TrayType == null ? null : this.TrayType.MachineObjectReference;
                var vialTypeReference = this.VialType == null ? null : this.VialType.MachineObjectReference;
                this.Model.SetSlotConfiguration(this.MachineObjectReference, trayTypeReference, vialTypeReference);
                this.modified = false;
            }
        }

        public override String ToString()
		{
            StringBuilder sb = new StringBuilder();
            sb.Append("[TraySlot: index=");
            sb.Append(this.index);
            sb.Append(']');
            return sb.ToString();
        }

        #endregion
    }
}
