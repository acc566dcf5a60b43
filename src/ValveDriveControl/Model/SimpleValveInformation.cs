using System.Collections.Generic;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model
{
    /// <summary>
    /// A valve drive by name with the numbers of its ports, as a connection names them.
    /// </summary>
    public class SimpleValveInformation
    {
        public string Name { get; set; }

        public List<int> Ports { get; set; }
    }
}
