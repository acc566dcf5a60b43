/*
 * Holds the display state of one valve drive: its identity and ShowLocation, read once from the
 * machine object, its port geometry and status, and the rectangle it takes up in the layout.
 * Changing PortStatus, ValveDriveRadius, Origin, PortList or PortRadius raises PortListChanged
 * before the property notification, and CurrentPort raises CurrentPortChanged, so subscribers can
 * redraw ports. CalculateScreenPosition lays drives out in a single row by index, while
 * CalculateScreenPositionArray places them on a grid from a one-based row and column. Both read
 * the size and margin properties that the constructor fills from the class constants.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.PalPlusApi;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.ViewModel
{
    public class ValveDriveViewModelBase : ViewModelBase
    {
        #region Fields

        private string name;
        private double offsetPort1;
        private string parentName = string.Empty;
        /// <summary>
        /// Its value equals the ValveDrivePosition property name, and the setter uses it as that
        /// property's change notification.
        /// </summary>
        internal const string ActualPositionParameterName = "ValveDrivePosition";
        private double valveDrivePosition;
        private double valveDriveRadius;
        private Point origin;
        private int currentPort;
        private int portStatus;
        private int numberOfPorts;
        private int portRadius;
        private string typeName;
        private bool showLocation;
        private int portNumberBlinking;
        private Point startPoint;
        private Point endPoint;
        private ObservableCollection<Port> portList;
        /// <summary>
        /// Default layout size and gaps, copied into the settable size properties by the
        /// constructor.
        /// </summary>
        private const int ValveWidth = 650;
        private const int ValveHeight = 850;
        private const int ValveMargin = 150;
        private const int ValveMarginY = 5;

        #endregion

        #region Constructors

        public ValveDriveViewModelBase(IMachineObjectData valveDrive)
        {
            StartPoint = new Point(0, 0);
            ValveDriveWidth = ValveWidth;
            ValveDriveHeight = ValveHeight;
            ValveDriveMargin = ValveMargin;
            // ValveDriveMarginX is seeded from ValveMarginY, so the gap between drives is 5 while
            // ValveDriveMargin is 150.
            ValveDriveMarginX = ValveMarginY;

            Guid = valveDrive.ObjectId;

            // Read only when the description declares the parameter; the value is cast to bool, so
            // a parameter of another type throws here.
            if (valveDrive.DescriptionContainer.HasParameter("ShowLocation"))
            {
                ShowLocation = (bool) valveDrive.GetParameter("ShowLocation").Value;
            }
            // ParentName takes the machine object's name; Name stays null until assigned.
            ParentName = valveDrive.Name;
        }


        internal void CalculateScreenPosition(int valveNumber)
        {
            // Example with the defaults and valveNumber 2: X = 150 + 2 × (650 + 5) = 1460, and
            // EndPoint X = 1460 + 650 + 5 = 2115, both at Y 0.
            StartPoint = new Point(ValveDriveMargin + valveNumber*(ValveDriveWidth + ValveDriveMarginX), 0);
            EndPoint = new Point(StartPoint.X + ValveDriveWidth + ValveDriveMarginX, 0);
        }

        #endregion

        #region Properties


        public double ValveDrivePosition
        {
            get { return valveDrivePosition; }
            set
            {
                valveDrivePosition = value;
                // The constant's text matches this property's name, so bindings on
                // ValveDrivePosition still refresh.
                OnPropertyChanged(ActualPositionParameterName);
            }
        }


        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }


        public string TypeName
        {
            get { return typeName; }
            set
            {
                typeName = value;
                OnPropertyChanged("TypeName");
            }
        }


        public string ParentName
        {
            get { return parentName; }
            set
            {
                parentName = value;
                OnPropertyChanged("ParentName");
            }
        }

        public double OffsetPort1
        {
            get { return offsetPort1; }
            set
            {
                offsetPort1 = value;
                OnPropertyChanged("OffsetPort1");
            }
        }

        public int CurrentPort
        {
            get { return currentPort; }
            set
            {
                currentPort = value;
                // CurrentPortChanged fires before the property notification, so event subscribers
                // run before bound views refresh; every assignment raises both, even the same
                // value.
                OnCurrentPortChanged(new EventArgs());
                OnPropertyChanged("CurrentPort");
            }
        }

        public int PortStatus
        {
            get { return portStatus; }
            set
            {
                portStatus = value;
                // A status change counts as a port list change, so port drawings are refreshed
                // too.
                OnPortListChanged(new EventArgs());
                OnPropertyChanged("PortStatus");
            }
        }

        public int NumberOfPorts
        {
            get { return numberOfPorts; }
            set
            {
                numberOfPorts = value;
                OnPropertyChanged("NumberOfPorts");
            }
        }

        public bool ShowLocation
        {
            get { return showLocation; }
            set
            {
                showLocation = value;
                OnPropertyChanged("ShowLocation");
            }
        }
        public double ValveDriveRadius
        {
            get { return valveDriveRadius; }
            set
            {
                valveDriveRadius = value;
                OnPortListChanged(new EventArgs());
                OnPropertyChanged("ValveDriveRadius");
            }
        }

        public Point Origin
        {
            get { return origin; }
            set
            {
                origin = value;
                OnPortListChanged(new EventArgs());
                OnPropertyChanged("Origin");
            }
        }

        public ObservableCollection<Port> PortList
        {
            get { return portList; }
            set
            {
                portList = value;
                OnPortListChanged(new EventArgs());
                OnPropertyChanged("PortList");
            }
        }

        public int PortRadius
        {
            get { return portRadius; }
            set
            {
                portRadius = value;
                OnPortListChanged(new EventArgs());
                OnPropertyChanged("PortRadius");
            }
        }

        /// <summary>
        /// Plain properties without notification; changing them moves nothing until a layout method
        /// runs again.
        /// </summary>
        public int ValveDriveHeight { get; set; }

        public int ValveDriveWidth { get; set; }

        public int ValveDriveMargin { get; set; }

        public int ValveDriveMarginX { get; set; }

        public Point StartPoint
        {
            get { return startPoint; }
            set
            {
                startPoint = value;
                OnPropertyChanged("StartPoint");
            }
        }

        public Point EndPoint
        {
            get { return endPoint; }
            set
            {
                endPoint = value;
                OnPropertyChanged("EndPoint");
            }
        }

        public Guid Guid { get; private set; }
        

        #endregion



        #region Events
       
        public event EventHandler PortListChanged;
        protected virtual void OnPortListChanged(EventArgs e)
        {
            // No local copy of the handler is taken here before the null check.
            if (PortListChanged != null) PortListChanged(this, e);
        }
        public event EventHandler CurrentPortChanged;
        protected virtual void OnCurrentPortChanged(EventArgs e)
        {
            if (CurrentPortChanged != null) CurrentPortChanged(this, e);
        }
        #endregion

        /// <summary>
        /// Zero-based, derived from the arrangement's one-based values by
        /// CalculateScreenPositionArray.
        /// </summary>
        public int Row { get; private set; }

        public int Column { get; private set; }

        public void CalculateScreenPositionArray(ValveDriveArrangement valveDriveArrangement)
        {
            Row = valveDriveArrangement.Row-1;
            Column = valveDriveArrangement.Column-1;

            // Integer division makes ValveDriveMargin / 3 equal 50 with the defaults. Example:
            // arrangement row 2, column 3 gives Row 1, Column 2, so x = 50 + 2 × (650 + 150) =
            // 1650 and y = 5 + 1 × (850 + 5) = 860.
            var xValue = ValveDriveMargin / 3 + Column * (ValveDriveWidth + ValveDriveMargin);
            var yValue = ValveDriveMarginX + Row * (ValveDriveHeight + ValveDriveMarginX);
            StartPoint = new Point(xValue, yValue);
            // Continuing the example: EndPoint = (1650 + 650 + 5 + 50, 860 + 850 + 5) = (2355,
            // 1715); the height term uses the constant ValveMarginY, not the property.
            EndPoint = new Point(StartPoint.X + ValveDriveWidth + ValveDriveMarginX + ValveDriveMargin/3, StartPoint.Y + ValveDriveHeight+ValveMarginY);
        }
    }
}
