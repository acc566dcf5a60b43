// Stand-in for the maker's SDK: the blank picture the stand-in gives for every image asked for by name.
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telbezo.Palplus.Resources.ResourcesWpfMapper
{
  internal static class PlaceholderImage
  {
    private static BitmapSource blank;

    public static BitmapSource Blank
    {
      get
      {
        if (blank == null)
        {
          var image = BitmapSource.Create(16, 16, 96, 96, PixelFormats.Bgra32, null, new byte[16 * 16 * 4], 16 * 4);
          image.Freeze();
          blank = image;
        }

        return blank;
      }
    }
  }
}
