/*
 * Holds the left and right X bounds of one numbered column. The constructor sets only the current
 * pair; PreviousLeftXValue and PreviousRightXValue start at zero and change only when a caller
 * assigns them.
 */
namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model
{
    public class ColumnLimit
    {
        #region Constructors
        public ColumnLimit(int columnNumber, double leftXValue, double rightXValue)
        {
            ColumnNumber = columnNumber;
            LeftXValue = leftXValue;
            RightXValue = rightXValue;
        }

        #endregion
        #region Properties
        public int ColumnNumber { get; set; }

        public double LeftXValue { get; set; }

        public double RightXValue { get; set; }

        public double PreviousLeftXValue { get; set; }

        public double PreviousRightXValue { get; set; }

        #endregion
    }
}
