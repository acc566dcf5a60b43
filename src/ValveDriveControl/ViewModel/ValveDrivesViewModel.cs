using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.Collectors;
using Telbezo.Palplus.Integration.Driver.Controls.ValveDriveConfigurations;
using Telbezo.Palplus.Resources;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.ViewModel
{
    /// <summary>
    /// View model of the valve drives diagram: the instrument's drives with their ports, the connections of the loaded
    /// tubing configuration and the size of the drawing, all in drawing units.
    /// </summary>
    public class ValveDrivesViewModel : ControlViewModelBase<ValveDrivesConfiguration>, IDisposable
    {
        #region Fields

        private const double DriveRadius = 200;
        private const int LedRadius = 30;
        private const double PortLineLength = 100;
        /// <summary>
        /// Port 1 sits at the top; the others follow clockwise.
        /// </summary>
        private const double FirstPortAngle = -90;

        private readonly ValveDrivesCollectorProcessor collectorProcessor;
        private double drawingWidth;
        private double drawingHeight;

        #endregion

        #region Constructors

        public ValveDrivesViewModel()
        {
            ValveDrives = new ObservableCollection<ValveDriveViewModelBase>();
            Connections = new ObservableCollection<Connection>();
            collectorProcessor = new ValveDrivesCollectorProcessor(this);
        }

        #endregion

        #region Properties

        public ObservableCollection<ValveDriveViewModelBase> ValveDrives { get; private set; }

        public ObservableCollection<Connection> Connections { get; private set; }

        /// <summary>
        /// The tubing configurations saved for the instrument, as XML text.
        /// </summary>
        public IEnumerable<string> Configurations { get; private set; }

        /// <summary>
        /// Tubing configurations handed in already parsed. The packet gives them as text only, so this stays null and
        /// the loader parses Configurations.
        /// </summary>
        public IEnumerable<ConfigurationData> ConfigurationDatas { get; }

        public double DrawingWidth
        {
            get { return drawingWidth; }
            private set
            {
                drawingWidth = value;
                OnPropertyChanged("DrawingWidth");
            }
        }

        public double DrawingHeight
        {
            get { return drawingHeight; }
            private set
            {
                drawingHeight = value;
                OnPropertyChanged("DrawingHeight");
            }
        }

        #endregion

        #region Events

        public event EventHandler ConfigurationsChanged;

        public event EventHandler ConfigurationDatasChanged;

        /// <summary>
        /// Raised once the drives and their port lists are built, so a configuration can be loaded onto them.
        /// </summary>
        public event EventHandler PortListLoaded;

        private void Raise(EventHandler handler)
        {
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Offers the saved configurations, then builds the drives side by side in one row.
        /// </summary>
        protected internal override void LoadModelFromControlConfiguration()
        {
            Configurations = ControlConfiguration.TubingConfigurations;
            Raise(ConfigurationsChanged);
            // ConfigurationDatas is null, so the loader keeps what it parsed and only refreshes its selection.
            Raise(ConfigurationDatasChanged);

            Connections.Clear();
            ValveDrives.Clear();
            foreach (var valveDrive in ControlConfiguration.ValveDrives)
            {
                var drive = new ValveDriveViewModelBase(valveDrive) { NumberOfPorts = valveDrive.NumberOfPorts };
                MoveDrive(drive, valveDrive.GetParameter(ValveDriveViewModelBase.ActualPositionParameterName).Value);
                drive.CalculateScreenPosition(ValveDrives.Count);
                PlacePorts(drive);
                ValveDrives.Add(drive);
            }
            UpdateDrawingSize();
            Raise(PortListLoaded);
        }

        /// <summary>
        /// Places the drives as the configuration arranges them; a drive it does not arrange goes into the first row
        /// after its last column. Then draws the configuration's connections.
        /// </summary>
        public void LoadConfiguration(ConfigurationData configuration)
        {
            var nextColumn = configuration.ArrangementConfigurations.Select(a => a.Column).DefaultIfEmpty(0).Max();
            foreach (var drive in ValveDrives)
            {
                var arrangement = configuration.ArrangementConfigurations.FirstOrDefault(a => a.ValveDriveName == drive.ParentName)
                                  ?? new ValveDriveArrangement { ValveDriveName = drive.ParentName, Row = 1, Column = ++nextColumn };
                drive.CalculateScreenPositionArray(arrangement);
                PlacePorts(drive);
            }

            Connections.Clear();
            foreach (var connection in configuration.ConnectionConfigurations)
            {
                DrawConnection(connection);
                Connections.Add(connection);
            }
            UpdateDrawingSize();
        }

        public void Update(ControlCollectorDataPackage package)
        {
            collectorProcessor.Process(package);
        }

        /// <summary>
        /// Moves the drive with this ObjectId to the reported position; an unknown drive is ignored.
        /// </summary>
        internal void MoveDrive(Guid valveDrive, object position)
        {
            var drive = ValveDrives.FirstOrDefault(d => d.Guid == valveDrive);
            if (drive != null)
            {
                MoveDrive(drive, position);
            }
        }

        private static void MoveDrive(ValveDriveViewModelBase drive, object position)
        {
            drive.ValveDrivePosition = Convert.ToDouble(position);
            drive.CurrentPort = Convert.ToInt32(position);
        }

        /// <summary>
        /// Centres the drive in the top square of its place and spreads its ports evenly over its rim.
        /// </summary>
        private static void PlacePorts(ValveDriveViewModelBase drive)
        {
            drive.Origin = new Point(drive.StartPoint.X + drive.ValveDriveWidth / 2.0, drive.StartPoint.Y + drive.ValveDriveWidth / 2.0);
            drive.ValveDriveRadius = DriveRadius;
            drive.PortRadius = LedRadius;
            drive.OffsetPort1 = FirstPortAngle;
            var ports = new ObservableCollection<Port>();
            for (var number = 1; number <= drive.NumberOfPorts; number++)
            {
                var angle = drive.OffsetPort1 + (number - 1) * 360.0 / drive.NumberOfPorts;
                ports.Add(new Port(Outwards(drive.Origin, angle, drive.ValveDriveRadius), number, angle));
            }
            drive.PortList = ports;
        }

        private static Point Outwards(Point from, double angle, double length)
        {
            var radians = angle * Math.PI / 180;
            return new Point(from.X + length * Math.Cos(radians), from.Y + length * Math.Sin(radians));
        }

        /// <summary>
        /// Each end that the connection's type uses leaves its port straight outwards; two ends are joined, and the
        /// connection's symbol is drawn at StartPoint, between them or at the free end of a one-ended connection. An
        /// end naming a drive or port that the instrument does not have is a possible issue: ErrorMarker names it, the
        /// lines take the error colour and the ports of the ends that exist are marked as failed.
        /// </summary>
        private void DrawConnection(Connection connection)
        {
            var ports = new List<Port>();
            var missing = new List<string>();
            if (connection.IsEnabledStartParentObject)
            {
                FindPort(connection.StartParentObject, connection.StartChildObject, ports, missing);
            }
            if (connection.IsEnabledTargetParentObject)
            {
                FindPort(connection.TargetParentObject, connection.TargetChildObject, ports, missing);
            }
            connection.ErrorMarker = missing.Count == 0 ? string.Empty : ControlsResources.ValveDrives_Error_NotOnInstrument + string.Join(", ", missing);
            connection.ConnectionColor = missing.Count == 0 ? Line.DefaultLineColor : Line.ErrorLineColor;

            connection.Lines.Clear();
            var ends = new List<Point>();
            foreach (var port in ports)
            {
                port.PortFailure |= missing.Count > 0;
                var end = Outwards(port.Point, port.Angle, PortLineLength);
                connection.Lines.Add(new Line(connection.Type, connection.ConnectionColor) { From = port.Point, To = end });
                ends.Add(end);
            }
            if (ends.Count == 2)
            {
                connection.Lines.Add(new Line(connection.Type, connection.ConnectionColor) { From = ends[0], To = ends[1] });
            }
            connection.StartPoint = ends.Count == 0 ? new Point() : new Point(ends.Average(p => p.X), ends.Average(p => p.Y));
        }

        private void FindPort(string driveName, int? portNumber, List<Port> ports, List<string> missing)
        {
            var drive = ValveDrives.FirstOrDefault(d => d.ParentName == driveName);
            var port = drive == null ? null : drive.PortList.FirstOrDefault(p => p.PortNumber == portNumber);
            if (port != null)
            {
                ports.Add(port);
            }
            else
            {
                missing.Add(driveName + " port " + portNumber);
            }
        }

        private void UpdateDrawingSize()
        {
            DrawingWidth = ValveDrives.Select(d => d.EndPoint.X).DefaultIfEmpty(0).Max();
            DrawingHeight = ValveDrives.Select(d => d.StartPoint.Y + d.ValveDriveHeight).DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// Drops the drives and connections, so packages that still arrive find no drive to move.
        /// </summary>
        public void Dispose()
        {
            Connections.Clear();
            ValveDrives.Clear();
        }

        #endregion
    }
}
