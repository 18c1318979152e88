/*
 * List adapter that shows ContentDictionary entries as key/value rows, reading straight from the
 * list passed in.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Java.Lang;
using Quarerel.Core.Data;

namespace Belvavia.Droid
{
    public class AboutBelvaviaDictionaryAdapter : BaseAdapter<Quarerel.Core.Data.ContentDictionary>
    {
        private Activity context;
        private IList<Quarerel.Core.Data.ContentDictionary> items;

        public AboutBelvaviaDictionaryAdapter(Activity context, IList<Quarerel.Core.Data.ContentDictionary> objects)
        {
            this.context = context;
            // The list is stored by reference, so later changes to it show up after
            // NotifyDataSetChanged.
            this.items = objects;
        }

        public override long GetItemId(int position)
        {
            // The id is the entry's own Position value, not its index in the list.
            return items[position].Position;
        }


        public override int Count
        {
            get { return items.Count; }
        }

        public override Quarerel.Core.Data.ContentDictionary this[int index]
        {
            get { return items[index]; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A fresh row is inflated on each call and convertView is not reused; unlike the
            // fragment version, no typeface is set on the row texts.
            View view = context.LayoutInflater.Inflate(Resource.Layout.InfoDictionaryDataListRow, null);
            Quarerel.Core.Data.ContentDictionary content = items[position];
            TextView keyView = view.FindViewById<TextView>(Resource.Id.First);
            TextView valueView = view.FindViewById<TextView>(Resource.Id.Second);

            keyView.SetTextKeepState(content.Key);
            valueView.SetTextKeepState(content.Value);

            return view;
        }
    }
}
