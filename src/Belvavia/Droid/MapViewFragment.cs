/*
 * Shows a map image: a PNG from the app assets is decoded and handed to a ScaleImageView, which is
 * returned as the fragment's whole view without inflating a layout.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Quarerel.Core.Data;
using Android.Support.V4.App;
using System.Runtime;
using System.IO;


namespace Belvavia.Droid
{
    class MapViewFragment : Android.Support.V4.App.Fragment
    {
        public MapViewFragment() { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Bitmap bitmap = null;
            base.OnCreateView(inflater, container, null);
            ScaleImageView image = new ScaleImageView(Activity, null);
            BitmapFactory.Options options = new BitmapFactory.Options();
            // RGB_565 stores two bytes per pixel with no alpha, half the memory of the default
            // ARGB_8888.
            options.InPreferredConfig = Bitmap.Config.Rgb565;

                Stream stream = Activity.Assets.Open("Map/map.png");
                bitmap = BitmapFactory.DecodeStream(stream, null, options);
                stream.Dispose();

                image.SetImageBitmap(bitmap);
                bitmap.Dispose();

            return image;
        }
    }
}
