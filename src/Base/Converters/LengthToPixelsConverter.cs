using System;
using System.Windows.Data;

namespace Telbezo.Palplus.Integration.Controls.Base.Converters
{
  /// <summary>
  /// A length in metres to device-independent pixels (96 per inch), the scale the tray views draw vials at. The value
  /// must be a double.
  /// </summary>
  public class LengthToPixelsConverter : System.Windows.Data.IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return (double)value * 3779.527559055118;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
