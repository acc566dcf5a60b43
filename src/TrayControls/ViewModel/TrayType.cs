/*
 * Describes a tray type for layout: slot span, outer lengths, cavity diameter, pitch and sample
 * offsets. It is built from one of four machine object kinds or, for the None placeholder, from
 * fixed numbers. Rectangular racks and well plates take their grid from the object. Custom ones
 * start with zero columns and rows, which are derived by AddCavity followed by
 * SetCavitiyColumnAndRow, grouping cavity points into rows and columns. GetVialPosition turns a
 * grid position into a point from the pitch and the first or alternate offset. Cavity holds one
 * cavity's index, point and derived grid place.
 */
using System;
using System.Text;
using System.Windows;
using System.Collections.Generic;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.PalPlusObjects;
using Telbezo.Palplus.PalPlusObjects.Spezialized;
using Telbezo.Palplus.PalPlusObjects.MachineObjects;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel
{

    public class TrayType : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Compared with indexingOrientation in GetVialPosition; any value other than
        /// IndexingOrientationRowsX takes the column branch there.
        /// </summary>
        public const int IndexingOrientationRowsX = 1;
        public const int IndexingOrientationColumnsY = 2;
        private readonly string name;
        private int columns;
        private int rows;
        private readonly int slotSpan;
        private readonly double lengthX;
        private readonly double lengthY;
        private readonly double vialDiameter;
        private readonly IMachineObjectData trayTypeObject;
        private readonly Point firstCavityOffset;
        private readonly Point alternateCavityOffset;
        private readonly int indexingOrientation;
        private readonly double totalColumnLengthX;
        private readonly double totalRowLengthY;
        /// <summary>
        /// Filled only through AddCavity; the constructors leave it empty.
        /// </summary>
        private readonly List<Cavity> cavities = new List<Cavity>();

        #endregion

        #region Constructors

        /// <summary>
        /// Used only by None: a fixed width of 0.1283 and a height of 0.0857 per spanned slot, so
        /// its span of 1 gives 0.0857.
        /// </summary>
        private TrayType(string name, int columns, int rows, int slotSpan, double vialDiameter)
        {
            this.name = name;
            this.columns = columns;
            this.rows = rows;
            this.slotSpan = slotSpan;
            this.vialDiameter = vialDiameter;
            this.lengthX = 0.1283;
            this.lengthY = (this.slotSpan * 0.0857);
        }

        /// <summary>
        /// Takes the grid, span, lengths, indexing orientation and both sample offsets from the
        /// rack object.
        /// </summary>
        public TrayType(RackTypeRectangle trayTypeObject)
            {
            if (trayTypeObject == null)
            {
                throw new ArgumentNullException("trayTypeObject");
            }
            this.trayTypeObject = trayTypeObject;
            this.name = trayTypeObject.Name;
            this.columns = trayTypeObject.Columns.Value;
            this.rows = trayTypeObject.Rows.Value;
            this.slotSpan = trayTypeObject.SlotSpan.Value;
            this.vialDiameter = trayTypeObject.CavityDiameter.Value;
            this.lengthX = trayTypeObject.LengthX.Value;
            this.lengthY = trayTypeObject.LengthY.Value;
            this.totalColumnLengthX = trayTypeObject.TotalColumnLengthX.Value;
            this.totalRowLengthY = trayTypeObject.TotalRowLengthY.Value;
            this.indexingOrientation = trayTypeObject.IndexingOrientation.Value;
            this.firstCavityOffset = new Point(
                trayTypeObject.FirstSampleOffset.Value.X,
                trayTypeObject.FirstSampleOffset.Value.Y);
            this.alternateCavityOffset = new Point(
                trayTypeObject.AlternateSampleOffset.Value.X,
                trayTypeObject.AlternateSampleOffset.Value.Y);
        }

        /// <summary>
        /// Custom racks set no columns, rows, slot span or indexing orientation, so these stay 0
        /// until SetCavitiyColumnAndRow derives columns and rows. The pitch totals reuse the outer
        /// lengths, and both offsets are zero.
        /// </summary>
        public TrayType(RackTypeCustom trayTypeObject)
        {
            if (trayTypeObject == null)
            {
                throw new ArgumentNullException("trayTypeObject");
            }
            this.trayTypeObject = trayTypeObject;
            this.name = trayTypeObject.Name;
            this.vialDiameter = trayTypeObject.CavityDiameter.Value;
            this.lengthX = trayTypeObject.LengthX.Value;
            this.lengthY = trayTypeObject.LengthY.Value;
            this.totalColumnLengthX = trayTypeObject.LengthX.Value;
            this.totalRowLengthY = trayTypeObject.LengthY.Value;
            this.firstCavityOffset = new Point(0, 0);
            this.alternateCavityOffset = new Point(0, 0);

        }

        public TrayType(WellPlateTypeRectangle trayTypeObject)
        {
            if (trayTypeObject == null)
            {
                throw new ArgumentNullException("trayTypeObject");
            }
            this.trayTypeObject = trayTypeObject;
            this.name = trayTypeObject.Name;
            this.columns = trayTypeObject.Columns.Value;
            this.rows = trayTypeObject.Rows.Value;
            // Well plates always span one slot and have no alternate offset, so GetVialPosition
            // always uses the first offset for them.
            this.slotSpan = 1;
            this.vialDiameter = trayTypeObject.CavityDiameter.Value;
            this.lengthX = trayTypeObject.LengthX.Value;
            this.lengthY = trayTypeObject.LengthY.Value;
            this.totalColumnLengthX = trayTypeObject.TotalColumnLengthX.Value;
            this.totalRowLengthY = trayTypeObject.TotalRowLengthY.Value;
            this.indexingOrientation = trayTypeObject.IndexingOrientation.Value;
            this.firstCavityOffset = new Point(
                trayTypeObject.FirstSampleOffset.Value.X,
                trayTypeObject.FirstSampleOffset.Value.Y);
            this.alternateCavityOffset = new Point(0, 0);
        }

        /// <summary>
        /// As with custom racks, the grid stays 0 until SetCavitiyColumnAndRow runs, and the slot
        /// span stays 0.
        /// </summary>
        public TrayType(WellPlateTypeCustom trayTypeObject)
        {
            if (trayTypeObject == null)
            {
                throw new ArgumentNullException("trayTypeObject");
            }
            this.trayTypeObject = trayTypeObject;
            this.name = trayTypeObject.Name;
            this.vialDiameter = trayTypeObject.CavityDiameter.Value;
            this.lengthX = trayTypeObject.LengthX.Value;
            this.lengthY = trayTypeObject.LengthY.Value;
            this.totalColumnLengthX = trayTypeObject.LengthX.Value;
            this.totalRowLengthY = trayTypeObject.LengthY.Value;
            this.firstCavityOffset = new Point(0, 0);
            this.alternateCavityOffset = new Point(0, 0);
        }

        #endregion

        #region Properties

        public TrayKind TrayKind
        {
            get
            {
                // None wraps no object and reports TrayKind.None. Otherwise the kind comes from
                // the object's description name, and any other name gives Unkown.
                if (this.trayTypeObject == null)
                {
                    return TrayKind.None;
                }
                if (this.trayTypeObject.DescriptionName == "RackTypeRectangleDescription")
                {
                    return TrayKind.Rectangle;
                }
                else if (this.trayTypeObject.DescriptionName == "RackTypeCustomDescription")
                {
                    return TrayKind.Custom;
                }
                else if (this.trayTypeObject.DescriptionName == "WellPlateTypeRectangleDescription")
                {
                    return TrayKind.WellPlateRectangle;
                }
                else if (this.trayTypeObject.DescriptionName == "WellPlateTypeCustomDescription")
                {
                    return TrayKind.WellPlateCustom;
                }
                else
                {
                    return TrayKind.Unkown;
                }
            }
        }

        public double RowLengthY
        {
            // Pitch between rows: the distance from first to last row divided by the gaps, e.g.
            // 0.09 over 10 rows gives 0.01. With one row the double division gives infinity or NaN
            // instead of throwing.
            get { return this.totalRowLengthY / (this.Rows - 1); }
        }

        public double ColumnLengthX
        {
            get { return this.totalColumnLengthX / (this.Columns - 1); }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public int Columns
        {
            get
            {
                return this.columns;
            }
        }

        public int Rows
        {
            get
            {
                return this.rows;
            }
        }

        public int SlotSpan
        {
            get
            {
                return this.slotSpan;
            }
        }

        public double LengthX
        {
            get
            {
                return this.lengthX;
            }
        }

        public double LengthY
        {
            get
            {
                return this.lengthY;
            }
        }

        /// <summary>
        /// True for both custom kinds, whose grid is derived from their cavities.
        /// </summary>
        public bool IsCustomTray
        {
            get
            {
                return this.TrayKind == TrayKind.Custom || this.TrayKind == TrayKind.WellPlateCustom;
            }
        }

        public int IndexingOrientation
        {
            get { return this.indexingOrientation; }
        }

        /// <summary>
        /// Stores the offset in SI units with row and column 0; call SetCavitiyColumnAndRow after
        /// all cavities are added to assign them.
        /// </summary>
        public void AddCavity(RackCavity cavity)
        {
            if (cavity == null)
            {
                throw new ArgumentNullException("cavity");
            }
            this.cavities.Add(
                new Cavity(
                    cavity.Index.Value,
                    new Point(
                        cavity.Offset.Value.QuantityX.ValueSI,
                        cavity.Offset.Value.QuantityY.ValueSI)));
        }

        public void AddCavity(WellPlateCavity cavity)
        {
            if (cavity == null)
            {
                throw new ArgumentNullException("cavity");
            }
            this.cavities.Add(
                new Cavity(
                    cavity.Index.Value,
                    new Point(
                        cavity.Offset.Value.QuantityX.ValueSI,
                        cavity.Offset.Value.QuantityY.ValueSI)));
        }

        public IEnumerable<Cavity> Cavities
        {
            get { return this.cavities; }
        }

        /// <summary>
        /// The alternate offset applies only when both its coordinates are nonzero and the row (for
        /// IndexingOrientationRowsX) or else the column is odd; then the other coordinate steps
        /// back one pitch. Example with RowsX, pitches 0.01, alternate offset (0.005, 0.004),
        /// column 2, row 3: x = 2*0.01+0.005 = 0.025, y = 2*0.01+0.004 = 0.024. All other positions
        /// use column and row times the pitch plus the first offset.
        /// </summary>
        public Point GetVialPosition(Position vial)
        {
            int column = vial.Column;
            int row = vial.Row;
            Point offset = new Point();
            if (this.alternateCavityOffset.X != 0 && this.alternateCavityOffset.Y != 0 && (this.indexingOrientation == IndexingOrientationRowsX ? row % 2 == 1 : column % 2 == 1))
            {
                offset = this.alternateCavityOffset;
                return this.indexingOrientation == IndexingOrientationRowsX ? new Point(column * this.ColumnLengthX + offset.X, (row - 1) * this.RowLengthY + offset.Y) : new Point((column - 1) * this.ColumnLengthX + offset.X, row * this.RowLengthY + offset.Y);
            }
            else
            {
                offset = this.firstCavityOffset;
                return new Point(column * this.ColumnLengthX + offset.X, row * this.RowLengthY + offset.Y);
            }
        }

        public double VialDiameter
        {
            get { return this.vialDiameter; }
        }

        /// <summary>
        /// Null for None; ApplyChanges passes that on as a null tray reference.
        /// </summary>
        public MachineObjectReference MachineObjectReference
        {
            get
            {
                if (this.trayTypeObject == null)
                {
                    return null;
                }
                else
                {
                    return this.trayTypeObject.GetReference();
                }
            }
        }



        /// <summary>
        /// Groups cavities by scanning distinct coordinate levels. FindNextRow returns the smallest
        /// Y above the previous level plus half the vial diameter, so levels closer than that
        /// merge, and cavities at or below half a diameter are never picked as a level. The first
        /// level only seeds the scan, and its cavities keep Row 0. Each later level tags cavities
        /// within half a diameter with the next number. Example with diameter 0.01 and Ys 0.01,
        /// 0.02, 0.03: rows 0, 1, 2, and rows ends as 3. Columns work the same way along X.
        /// </summary>
        public void SetCavitiyColumnAndRow()
        {
            double temp = 0.0;
            double dStartHeight = 0.0;
            int nCount = 0;
            if (this.FindNextRow(dStartHeight, out temp))
            {
                dStartHeight = temp;
                while (this.FindNextRow(dStartHeight, out temp))
                {
                    nCount = nCount + 1;
                    dStartHeight = temp;
                    double a1 = temp - VialDiameter / 2;
                    double a2 = temp + VialDiameter / 2;
                    foreach (Cavity item in this.cavities)
                    {
                        if (item.Point.Y >= a1)
                        {
                            if (item.Point.Y <= a2)
                            {
                                item.Row = nCount;
                            }
                        }
                    }
                }
            }

            temp = 0.0;
            double dStartWidth = 0.0;
            int mCount = 0;
            if (this.FindNextColumn(dStartWidth, out temp))
            {
                dStartWidth = temp;
                while (this.FindNextColumn(dStartWidth, out temp))
                {
                    dStartWidth = temp;
                    mCount = mCount + 1;
                    double a1 = temp - VialDiameter / 2;
                    double a2 = temp + VialDiameter / 2;
                    foreach (Cavity item in this.Cavities)
                    {
                        if (item.Point.X >= a1)
                        {
                            if (item.Point.X <= a2)
                            {
                                item.Column = mCount;
                            }
                        }
                    }
                }
            }

            // Counts include the seeding level, hence the +1; with no cavities both end at 1.
            this.columns = mCount + 1;
            this.rows = nCount + 1;
        }

        /// <summary>
        /// Returns false, leaving row at double.MaxValue, when no cavity lies beyond the threshold.
        /// </summary>
        private bool FindNextRow(double startPoint, out double row)
        {
            double ray = VialDiameter / 2 + startPoint;
            row = double.MaxValue;
            bool bFlag = false;
            foreach (Cavity item in this.Cavities)
            {
                if (item.Point.Y > ray)
                {
                    if (item.Point.Y < row)
                    {
                        row = item.Point.Y;
                        bFlag = true;
                    }
                }
            }
            return bFlag;
        }

        private bool FindNextColumn(double startPoint, out double column)
        {
            double ray = VialDiameter / 2 + startPoint;
            column = double.MaxValue;
            bool bFlag = false;
            foreach (Cavity item in this.Cavities)
            {
                if (item.Point.X > ray)
                {
                    if (item.Point.X < column)
                    {
                        column = item.Point.X;
                        bFlag = true;
                    }
                }
            }
            return bFlag;
        }

        public override String ToString()
		{
            StringBuilder sb = new StringBuilder();
            sb.Append("[TrayType: ");
            sb.Append(this.name);
            sb.Append(']');
            return sb.ToString();
        }

        #endregion

        #region None
        /// <summary>
        /// Shared placeholder that the view models compare by reference. It wraps no machine
        /// object, so its kind is TrayKind.None and its reference is null, yet it reports a slot
        /// span of 1.
        /// </summary>
        public static readonly TrayType None = new TrayType("None", 0, 0, 1, 0);
        #endregion
    }

    /// <summary>
    /// One cavity's index and offset point, with Row and Column left settable so
    /// SetCavitiyColumnAndRow can fill them in after construction.
    /// </summary>
    public class Cavity
    {
        /// <summary>
        /// Starts at column 0 and row 0 until the grid is derived.
        /// </summary>
        public Cavity(int index, Point point)
            : this(0, 0, index, point)
        {
        }

        public Cavity(int column, int row, int index, Point point)
        {
            this.Column = column;
            this.Row = row;
            this.Index = index;
            this.Point = point;
        }

        public int Index
        {
            get;
            private set;
        }

        public Point Point
        {
            get;
            private set;
        }

        public int Row
        {
            get;
            set;
        }

        public int Column
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format("Point = {0};  Index = {1}; Column = {2};  Row = {3}", this.Point, this.Index, this.Column, this.Row);
        }
    }
}
