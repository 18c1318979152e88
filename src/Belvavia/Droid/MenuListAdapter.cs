/*
 * Builds sliding menu rows from ListItem pairs. Content is shown as text, and Path names an asset
 * whose bitmap, read through AssetsRead, fills the row's icon.
 */
using System.Collections.Generic;

using Android.App;
using Android.Widget;
using Android.Views;
using Android.Graphics;

namespace Belvavia.Droid
{
    public class ListItem
    {
        public string Content { get; set; }

        public string Path { get; set; }
    }

    public class MenuListAdapter : ArrayAdapter<ListItem>
    {
         Activity context;
         IList<ListItem> items;

        public MenuListAdapter(Activity context, IList<ListItem> objects) : base(context, Resource.Id.MenuAdapter_Path, objects)
        {
            this.context = context;
            items = objects;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new AssetsRead and a new inflated row are made on every call, so each row reads
            // its icon from assets again whenever it is redrawn.
            AssetsRead assets = new AssetsRead(context);
            View view = context.LayoutInflater.Inflate(Resource.Layout.sliding_menu_item, null);
            ListItem item = items[position];

            TextView content = view.FindViewById<TextView>(Resource.Id.MenuAdapter_Content);
            content.Text = item.Content;

            ImageView image = view.FindViewById<ImageView>(Resource.Id.MenuAdapter_Path);
            image.SetImageBitmap(assets.Assetsreader(item.Path));
            return view;
        }
    }
}
