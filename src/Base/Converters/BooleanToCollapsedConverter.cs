/*
 * WPF binding converter that inverts a bool into visibility: true collapses the element, false
 * shows it. Conversion is one-way, since ConvertBack throws.
 */
using System;
using System.Windows.Data;

namespace Telbezo.Palplus.Integration.Controls.Base.Converters
{
  public class BooleanToCollapsedConverter : System.Windows.Data.IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // A null or non-bool value throws on this cast.
      return (bool)value ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
