/*
 * Opens an asset file by its path and decodes it into a bitmap, giving null when the data can't be
 * decoded; the stream is closed either way.
 */
using Android.Content;
using Android.Graphics;

namespace Belvavia.Droid
{
    /// <summary>
    /// Decodes pictures from the app's assets.
    /// </summary>
    public class AssetsRead
    {
        private Context context;

        public AssetsRead(Context context)
        {
            this.context = context;
        }

        public Bitmap Assetsreader(string path)
        {
            using (var stream = context.Assets.Open(path))
                return BitmapFactory.DecodeStream(stream, null, null);
        }
    }
}
