using System;
using System.Globalization;
using System.Windows.Data;
using Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model;
using Telbezo.Palplus.Resources.ResourcesWpfMapper;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.Template
{
    /// <summary>
    /// Gives a connection's symbol, the legend's image for its type: "Sampler" takes the injector's, "Column+Detector"
    /// "ColumnDetector", any other type the image of its own name; a connection with an ErrorMarker takes "Error".
    /// </summary>
    public class ConnectionImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var connection = (Connection) value;
            if (!string.IsNullOrEmpty(connection.ErrorMarker))
            {
                return ControlImages.GetBitmapSource("Error");
            }
            return ControlImages.GetBitmapSource(connection.Type == "Sampler" ? "InjectorL" : connection.Type.Replace("+", string.Empty));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
