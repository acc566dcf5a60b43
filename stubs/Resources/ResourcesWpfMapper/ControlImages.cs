// Stand-in for the maker's SDK (Telbezo.Palplus.Resources.ResourcesWpfMapper): the controls' images by name. The
// stand-in has no pictures: every name gives the same blank placeholder.
using System.Windows.Media.Imaging;

namespace Telbezo.Palplus.Resources.ResourcesWpfMapper
{
  public static class ControlImages
  {
    public static BitmapSource GetBitmapSource(string name)
    {
      return PlaceholderImage.Blank;
    }
  }
}
