/*
 * Fills the guide Gallery with one full-size, centre-cropped ImageView per bitmap in the list it
 * is given. Item and id lookups return fixed values, so cells are known only by position.
 */
using Android.Content;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Quarerel.Core;
using Quarerel.Core.Data;
using Android.App;

namespace Belvavia.Droid
{
	public class ImageAdapterGuide : BaseAdapter
	{
		private Context context;
		private List<Bitmap> listImages;

		public ImageAdapterGuide(Context c, List<Bitmap> l)
		{
            context = c;
            listImages = l;
		}

        public override int Count { get { return listImages.Count; } }

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			return 0;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			// A fresh ImageView is built on each call and convertView is not reused, so each page
			// shown gets its own view.
			ImageView image = new ImageView (context);
			image.SetImageBitmap (listImages[position]);
            image.LayoutParameters = new Gallery.LayoutParams(Gallery.LayoutParams.MatchParent, Gallery.LayoutParams.MatchParent);
            image.SetScaleType(ImageView.ScaleType.CenterCrop);
			return image;
		}
	}
}
