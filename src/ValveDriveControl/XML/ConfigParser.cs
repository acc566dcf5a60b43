using System;
using System.Linq;
using System.Xml.Linq;
using Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.XML
{
    /// <summary>
    /// Reads a saved tubing configuration of this form:
    /// <code>
    /// &lt;TubingConfiguration Name="Trap and column"&gt;
    ///   &lt;ValveDrive Name="Valve 1" Row="1" Column="1" /&gt;
    ///   &lt;Connection Type="Pump" TargetValveDrive="Valve 1" TargetPort="1" /&gt;
    ///   &lt;Connection Type="Loop" StartValveDrive="Valve 1" StartPort="2" TargetValveDrive="Valve 1" TargetPort="5" /&gt;
    /// &lt;/TubingConfiguration&gt;
    /// </code>
    /// A ValveDrive element places a drive; an end that a connection type does not use is left out.
    /// </summary>
    public static class ConfigParser
    {
        /// <summary>
        /// Throws on malformed XML, a missing Row or Column, a port that is not a number and a connection without a
        /// Type.
        /// </summary>
        public static ConfigurationData ParseConfiguration(string configuration)
        {
            var root = XElement.Parse(configuration);

            return new ConfigurationData
            {
                Name = (string) root.Attribute("Name"),
                ArrangementConfigurations = root.Elements("ValveDrive").Select(drive => new ValveDriveArrangement
                {
                    ValveDriveName = (string) drive.Attribute("Name"),
                    Row = (int) drive.Attribute("Row"),
                    Column = (int) drive.Attribute("Column")
                }).ToList(),
                ConnectionConfigurations = root.Elements("Connection").Select(connection => new Connection(
                    (string) connection.Attribute("StartValveDrive") ?? string.Empty, (int?) connection.Attribute("StartPort"),
                    (string) connection.Attribute("TargetValveDrive") ?? string.Empty, (int?) connection.Attribute("TargetPort"),
                    (string) connection.Attribute("Type") ?? throw new FormatException("A connection has no Type."))).ToList(),
                IsValid = true
            };
        }
    }
}
