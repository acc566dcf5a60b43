using System.Windows.Media.Imaging;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model
{
    /// <summary>
    /// Legend for in ValveDrivesControl used images
    /// </summary>
    public class Legend
    {
        public string Name { get; set; }

        /// <summary>
        /// Holds the image itself, not a file path.
        /// </summary>
        public BitmapSource Path { get; set; }
    }
}
