/*
 * Renders booth rows with title and location in one typeface. While the left menu is closed, each
 * row also gets a direction icon chosen from beacon distance. Beacon order comes from
 * BeaconActivity.GetSortable, and the first beacon whose Id is among the booth's BeaconIds decides
 * the icon.
 */
using System.Collections.Generic;

using Android.App;
using Android.Widget;
using Android.Views;
using Quarerel.Core.Data;
using System.Linq;
using Android.Graphics.Drawables;
using Quarerel.Core;

namespace Belvavia.Droid
{
    public class MembersListAdapter : ArrayAdapter<Booth>
    {
        Activity activity;
        public IList<Booth> items;

        public MembersListAdapter(Activity activity, IList<Booth> objects)
            : base(activity, Resource.Id.member_list_item, objects)
        {
            this.activity = activity;
            items = objects;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = activity.LayoutInflater.Inflate(Resource.Layout.MemberList_Item, null);
            Booth item = items[position];

            TextView title = view.FindViewById<TextView>(Resource.Id.Booth_Title);
            TextView location = view.FindViewById<TextView>(Resource.Id.Booth_location);
            ImageView image = view.FindViewById<ImageView>(Resource.Id.Booth_distance);

            title.SetTextKeepState(item.Title);
            title.Typeface = Types.GetCoreSansE55Medium();
            location.SetTextKeepState(item.Location);
            location.Typeface = Types.GetCoreSansE55Medium();
            if (LeftMenuInit.menu.Opened == false)
            {
                // GetSortable is read again for every row. The loop stops at the first beacon that
                // belongs to this booth: with A (Far) then B (Near) both listed for it, the icon
                // is the Far one.
                Beacon[] tmpread = BeaconActivity.GetSortable();
                for (int i = 0; i < tmpread.Length; i++)
                {
                    Beacon beacon = tmpread[i];
                    // The lambda does not use its parameter. Find therefore returns a booth
                    // whenever this row's booth lists the beacon and the list is not empty.
                    Booth buffer = items.ToList().Find(beaconid => item.BeaconIds.Contains(beacon.Id));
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
                            // direction icon. With no matching beacon, the layout's own image
                            // stays.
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
