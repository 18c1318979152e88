/*
 * Shows a list of ContentDictionary entries as rows of text. Each row is inflated from the
 * subjects layout, and its desc view is filled with the entry's Value. Row ids come from each
 * entry's Position, and count and indexing read the list passed in.
 */
using Android.App;
using Android.Widget;
using Android.Views;
using Quarerel.Core.Data;
using System.Collections.Generic;

namespace Belvavia.Droid
{
	public class AboutBelvaviaSubjectsAdapter : BaseAdapter<ContentDictionary>
	{
		Activity context;
		IList<ContentDictionary> items;
		
		public AboutBelvaviaSubjectsAdapter(Activity context, IList<ContentDictionary> objects)
		{
			this.context = context;
			items = objects;
		}

		public override long GetItemId (int position)
		{
			return items[position].Position;
		}

		public override int Count
		{
			get {return items.Count;}
		}

		public override ContentDictionary this[int index]
		{
			get {return items[index];}
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			// A new row is inflated on each call and convertView is not reused. With a null root
			// the layout's own size attributes are dropped, which is why width and height are set
			// explicitly below.
			View view = context.LayoutInflater.Inflate(Resource.Layout.AboutBelvavia_Item_Subjects, null);
			ContentDictionary c = items [position];

			TextView text = view.FindViewById<TextView> (Resource.Id.desc);
			text.SetTextKeepState (c.Value);
            view.LayoutParameters = new AbsListView.LayoutParams(AbsListView.LayoutParams.MatchParent, AbsListView.LayoutParams.WrapContent);
			return view;
		}
	}
}
