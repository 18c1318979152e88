/*
 * Shows the map image. The asset Map/map.png is decoded once into a ScaleImageView, which becomes
 * the whole content view, and the action bar is hidden.
 */
using Android.App;
using Android.OS;
using Android.Graphics;
using System.IO;

namespace Belvavia.Droid
{
	[Activity (Label = "MapView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]			
	public class MapView : Activity
	{
        public MapView() { }

		public void HideActionBar() 
		{
			var _actionBar = ActionBar;
			_actionBar.SetDisplayShowHomeEnabled(false);
			_actionBar.SetDisplayShowTitleEnabled(false);
			_actionBar.Hide();
		}

		protected override void OnCreate (Bundle bundle)
		{
			HideActionBar ();
			base.OnCreate (bundle);

            Bitmap bmp = null;
			ScaleImageView view = new ScaleImageView (this, null);
		    BitmapFactory.Options options = new BitmapFactory.Options();
		    // RGB_565 stores two bytes per pixel instead of four, so a 2000 by 2000 map needs
		    // 8,000,000 bytes rather than 16,000,000.
		    options.InPreferredConfig = Bitmap.Config.Rgb565;
		    Stream stream = Assets.Open("Map/map.png");
            bmp = BitmapFactory.DecodeStream(stream, null, options);
		    view.SetImageBitmap(bmp);
		    stream.Close();
		    SetContentView (view);
		}
	}
}
