// Stands in for ZXing.Net.Mobile's scanner. The camera is a device: here it is the image file last
// named by the Android host stand-in's `camera PATH`, decoded by the real ZXing.Net.
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using AndroidHost;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanner
    {
        public static void Initialize(Application app) { }

        /// <summary>The decoded barcode, or null, as when the user cancels, with no image or nothing to decode.</summary>
        public Task<Result> Scan()
        {
            var image = Host.Current.CameraImage;
            return Task.Run(() =>
            {
                if (image == null || !File.Exists(image)) return null;
                using (var bitmap = new Bitmap(image))
                    return new BarcodeReader().Decode(bitmap);
            });
        }
    }

    public class Resource
    {
        public class Id
        {
            public static int contentFrame;
        }

        public class Layout
        {
            public static int zxingscanneractivitylayout;
            public static int zxingscannerfragmentlayout;
        }
    }
}
