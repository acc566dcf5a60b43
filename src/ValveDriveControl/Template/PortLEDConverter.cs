using System;
using System.Globalization;
using System.Windows.Data;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.Template
{
    /// <summary>
    /// Gives a port's LED colour from its PortNumber, its PortFailure and its drive's CurrentPort, in that order: a
    /// failed port is red, the port the drive stands on green, any other off.
    /// </summary>
    public class PortLEDConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[1] is bool && (bool) values[1])
            {
                return LEDColors.Red;
            }
            return Equals(values[0], values[2]) ? LEDColors.Green : LEDColors.Off;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
