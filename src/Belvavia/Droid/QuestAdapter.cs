/*
 * Renders quest rows: an unfinished item uses the plain layout and a completed one the checked
 * layout. Title, booth location and, while the menu is closed, a beacon distance icon are filled
 * in. Count and item lookup come from the base ArrayAdapter, and Quest reorders rows through the
 * public items field.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Android.Views;

using Quarerel.Core.Data;
using Quarerel.Core;

namespace Belvavia.Droid
{
    public class QuestAdapter : ArrayAdapter<QuestItem>
    {
        Activity activity;
        public IList<QuestItem> items;

        public QuestAdapter(Activity activity,IList<QuestItem> objects) : base(activity, Resource.Id.member_list_item, objects)
        {
            this.activity = activity;
            items = objects;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            QuestItem item = items[position];
            View view;
            if (!item.IsCompleted())
            {
                view = activity.LayoutInflater.Inflate(Resource.Layout.quest_list_item, null);
            }
            else
            {
                view = activity.LayoutInflater.Inflate(Resource.Layout.quest_list_item_check, null);
                // A click handler on the row view itself makes the row take the tap, so the list's
                // ItemClick does not fire for completed items.
                view.Click += delegate { };
            }

            TextView title = view.FindViewById<TextView>(Resource.Id.Booth_Title);
            TextView location = view.FindViewById<TextView>(Resource.Id.Booth_location);
            ImageView image = view.FindViewById<ImageView>(Resource.Id.Booth_distance);

            title.SetTextKeepState(item.Title);
            title.Typeface = Types.GetCoreSansE55Medium();
                try
                {
                    // When no booth has the item's BoothId, reading Location throws. The catch
                    // drops the error and the location keeps its layout text.
                    Booth booth = Data.Booths.Find(o => o.Id == item.BoothId);
                    location.SetTextKeepState(booth.Location);
                }
                catch
                { 
                }
            location.Typeface = Types.GetCoreSansE55Medium();
            if (LeftMenuInit.menu.Opened == false)
            {
                Beacon[] tmpread = BeaconActivity.GetSortable();
                for (int i = 0; i < tmpread.Length; i++)
                {
                    Beacon beacon = tmpread[i];
                    // The lambda ignores its parameter, so a match means this row's BeaconId
                    // equals the beacon's Id. The first such beacon in GetSortable order sets the
                    // icon; for example, Near gives direction3.
                    QuestItem buffer = items.ToList().Find(beaconid => item.BeaconId == beacon.Id);
                    if (buffer != null)
                    {
                        switch (beacon.Distance.ToString())
                        {
                            case "Immediate":
                                image.SetImageResource(Resource.Drawable.direction2);
                                break;
                            case "Near":
                                image.SetImageResource(Resource.Drawable.direction3);
                                break;
                            case "Far":
                                image.SetImageResource(Resource.Drawable.direction4);
                                break;
                            // A distance other than Immediate, Near or Far gets the plain
                            // direction icon. If no beacon matches, the layout's image stays.
                            default:
                                image.SetImageResource(Resource.Drawable.direction);
                                break;
                        }
                        break;
                    }
                    else continue;
                }
            }
            return view;
        }
    }
}
