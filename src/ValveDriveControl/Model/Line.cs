/*
 * Describes one drawn segment of a connection: its end points, a type string and a stroke brush
 * that raises a change notification when replaced. Assigning SegmentNumberForPortLine also marks
 * the line as a port line, and nothing here resets IsPortLine to false. New lines default to a
 * Gainsboro stroke, with red offered as the error colour.
 */
using System.Windows;
using System.Windows.Media;
using Telbezo.Palplus.Integration.Driver.Controls;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model
{
    public class Line : ViewModelBase
    {
        #region Fields

        private SolidColorBrush stroke;
        private int segmentNumberForPortLine;

        #endregion
        #region Constructors

        public Line()
        {
            Stroke = new SolidColorBrush(DefaultLineColor);
        }

        public Line(string type, Color lineColor)
        {
            Type = type;
            Stroke = new SolidColorBrush(lineColor);
        }
        #endregion

        #region Properties

        public Point From { get; set; }
        
        public Point To { get; set; }

        public SolidColorBrush Stroke
        {
            get { return stroke; }
            set
            {
                stroke = value;
                OnPropertyChanged("Stroke");
            }
        }

        public string Type { get; set; }
       
        public int SegmentNumberForPortLine
        {
            get { return segmentNumberForPortLine; }
            set
            {
                // Any assignment, including zero, flags the line as a port line.
                segmentNumberForPortLine = value;
                IsPortLine = true;
            }
        }

        public bool IsPortLine { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Static so Connection can use it as its field default and the parameterless constructor
        /// as its stroke colour.
        /// </summary>
        public static Color DefaultLineColor
        {
            get { return Colors.Gainsboro; }
        }

        public static Color ErrorLineColor
        {
            get { return Colors.Red; }
        }
        #endregion
    }
}
