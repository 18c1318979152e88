/*
 * Lists ContentDictionary entries as key and value pairs. Each call inflates an info row, gives
 * both text views the same typeface from Types, and fills them with the entry's Key and Value.
 */
using System.Collections.Generic;

using Android.Views;
using Android.Widget;
using Android.App;

using Quarerel.Core.Data;

namespace Belvavia.Droid {

    public class InfoListAdapter : BaseAdapter<ContentDictionary> {
        Activity context;
        IList<ContentDictionary> items;

        public InfoListAdapter(Activity context, IList<ContentDictionary> objects) {
            this.context = context;
            items = objects;
        }

        /// <summary>
        /// Ids are the row index, so a row's id changes if the list is reordered.
        /// </summary>
        public override long GetItemId(int position) {
            return position;
        }

        public override ContentDictionary this[int position]
        {
            get { return items[position]; }
        }

        public override int Count {
            get { return items.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A row is inflated anew on each call and convertView is never reused.
            View view = context.LayoutInflater.Inflate(Resource.Layout.info_list_item, null);
            ContentDictionary c = items[position];

            TextView key = view.FindViewById<TextView>(Resource.Id.InfoListItem_Key);
            key.Typeface = Types.GetCoreSansE55Medium();
            TextView value = view.FindViewById<TextView>(Resource.Id.InfoListItem_Value);
            value.Typeface = Types.GetCoreSansE55Medium();
            key.SetTextKeepState(c.Key);
            value.SetTextKeepState(c.Value);
            
            return view;
        }
    }
}
