/*
 * WPF binding converter that returns true when the bound double is above zero.
 */
namespace Telbezo.Palplus.Integration.Controls.Base.Converters
{
  using System;
  using System.Windows.Data;

  public class ScrollbarOnFarLeftConverter : System.Windows.Data.IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // A missing value counts as zero and gives false.
      if (value == null)
      {
        return false;
      }

      // A non-double value throws on this cast.
      return (double)value > 0;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
