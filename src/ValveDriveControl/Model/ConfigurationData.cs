/*
 * Bundles a named configuration from its connections and valve drive arrangements. IsValid starts
 * false, and both lists stay null until a caller assigns them.
 */
using System.Collections.Generic;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model
{
    public class ConfigurationData
    {
        #region Constructors

        public ConfigurationData()
        {
            IsValid = false;
        }
        #endregion Constructors
        #region Properties

        public string Name { get; set; }

        public List<Connection> ConnectionConfigurations { get; set; }

        public List<ValveDriveArrangement> ArrangementConfigurations { get; set; }

        public bool IsValid { get; set; }
        #endregion Properties
    }
}
