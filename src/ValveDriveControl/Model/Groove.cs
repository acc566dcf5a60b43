using System.Collections.Generic;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model
{
    /// <summary>
    /// Groove with information about its connected ports
    /// </summary>
    public class Groove
    {
        /// <summary>
        /// Starts as an empty list and holds nullable port numbers.
        /// </summary>
        public List<int?> Ports { get; set; }

        public Groove()
        {
            Ports = new List<int?>();
        }
    }
}
