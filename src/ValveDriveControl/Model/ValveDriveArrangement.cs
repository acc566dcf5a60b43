namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model
{
    /// <summary>
    /// Place of one valve drive in a tubing configuration's grid. Row and Column are 1-based.
    /// </summary>
    public class ValveDriveArrangement
    {
        public string ValveDriveName { get; set; }

        public int Row { get; set; }

        public int Column { get; set; }
    }
}
