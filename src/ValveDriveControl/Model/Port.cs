/*
 * Holds a valve port's drawing position, number and angle, all fixed at construction, plus a
 * PortFailure flag, which is the only changing state and raises a property change so bound views
 * can mark a faulty port.
 */
using System.Windows;
using Telbezo.Palplus.Integration.Driver.Controls;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model
{
    public class Port : ViewModelBase
    {
        private bool portFailure;

        #region Constructors
        public Port(Point point, int portNumber, double angle)
        {
            Point = point;
            PortNumber = portNumber;
            Angle = angle;
        }
        #endregion Constructors
        #region Properties

        public Point Point { get; private set; }

        public int PortNumber { get; private set; }

        public double Angle { get; private set; }

        public bool PortFailure
        {
            get { return portFailure; }
            set
            {
                portFailure = value;
                OnPropertyChanged("PortFailure");
            }
        }
        #endregion Properties 
    }
}
