/*
 * WPF binding converter that maps true to Visible and false to Hidden, which keeps the element's
 * layout space, unlike Collapsed.
 */
using System;
using System.Windows.Data;

namespace Telbezo.Palplus.Integration.Controls.Base.Converters
{
  public class BooleanToVisibilityHiddenConverter : System.Windows.Data.IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return (bool)value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // One-way only: converting back throws.
      throw new NotImplementedException();
    }
  }
}
