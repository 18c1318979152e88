using System;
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
	public class ImageAdapter : BaseAdapter
	{
		private Context context;
		private List<Bitmap> listImages;
		private Booth booth;

        /// <summary>
        /// The booth is looked up once here and reused for every row.
        /// </summary>
        public ImageAdapter(Context c, List<Bitmap> l, int boothId)
		{
            context = c;
            listImages = l;
			this.booth = Data.Booths.Find (x => x.Id == boothId);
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
			ImageView image = new ImageView (context);

			// A booth with no image URLs leaves the ImageView empty.
			if (booth.Images.Count != 0) {
		        // When the image is not yet on disk, the placeholder bitmap is shown and the view
		        // is swapped once the async load reports this row's URL.
		        if (!Image.CheckImage (booth.Images [position])) {
					image.SetImageBitmap (listImages[position]);
					// Views may only be touched on the UI thread, so the decoded bitmap is set
					// through RunOnUiThread. The handler removes itself once its image has come.
					EventHandler<ImageLoadAsyncArgs> loaded = null;
					loaded = ((sender, e) => {
						if (e.Url == booth.Images[position]) {
							Image.ImageAsyncLoad -= loaded;
							(context as Activity).RunOnUiThread(()=>{

								image.SetImageBitmap (BitmapFactory.DecodeFile (Image.GetPath (e.Url)));
							});
						}
					});
					Image.ImageAsyncLoad += loaded;
				} else {
					(context as Activity).RunOnUiThread(()=>{
						if (booth.Images.Count != 0)
							image.SetImageBitmap (BitmapFactory.DecodeFile (Image.GetPath (booth.Images[position])));
					});
				}
			}
			image.LayoutParameters = new Gallery.LayoutParams (Gallery.LayoutParams.MatchParent, Gallery.LayoutParams.MatchParent);
			return image;
		}
	}
}
