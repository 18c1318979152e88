using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Java.IO;
using Java.Net;
using Quarerel.Core.Data;
using Android.Support.V4.App;
using Android.Graphics;

using RestSharp;
using Android.Graphics.Drawables;
using A = Android;
using R = Belvavia.Droid.Resource;
using Android.Text.Format;
using RadiusNetworks.IBeaconAndroid;
using Quarerel.Core;


namespace Belvavia.Droid
{
    /// <summary>
    /// Exhibitor list. When beacons are reported, booths linked to them move to the top.
    /// </summary>
    class MembersFragment : Android.Support.V4.App.Fragment
    {
        private EventHandler<BeaconsEventArgs> reorder;

        public MembersFragment() { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, null);

            View view = inflater.Inflate(Resource.Layout.Fragment1, container, false);


            ListView Members = view.FindViewById<ListView>(Resource.Id.Members);
            Members.Adapter = new MembersListAdapter(Activity, Data.Booths);

            // The reorder handler is subscribed only if Data.Touched is false and the left menu is
            // closed when the view is built. Both are checked again before each refresh. It starts
            // from the beacons active now, and OnDestroyView unsubscribes it.
            if (!Data.Touched && !LeftMenuInit.menu.opened)
            {
                BeaconActivity.Events.ChangeActiveBeaconList += reorder = (sender, e) =>
                {
                    try
                    {
                        MembersListAdapter membersAdapter = Members.Adapter as MembersListAdapter;
                        // Beacons are walked in reverse and each match is inserted at index 0. The
                        // booth for the first beacon in e.Beacons therefore ends on top. The list
                        // is changed on the UI thread, where it is drawn and read.
                        Activity.RunOnUiThread(() =>
                        {
                            foreach (var beacon in e.Beacons.Reverse())
                            {
                                // The first booth whose BeaconIds contain the beacon is moved.
                                // Beacons with no booth leave the list unchanged.
                                Quarerel.Core.Data.Booth booth = membersAdapter.items.ToList().Find(b => b.BeaconIds.Contains(beacon.Id));
                                if (booth != null)
                                {
                                    membersAdapter.items.Remove(booth);
                                    membersAdapter.items.Insert(0, booth);
                                }
                            }
                        });
                        if (!Data.Touched && !LeftMenuInit.menu.opened)
                        {
                            // Adapter notifications must run on the UI thread, and this event may
                            // arrive from another thread.
                            Activity.RunOnUiThread(() => membersAdapter.NotifyDataSetChanged());
                        }
                    }
                    catch
                    {
                    }
                };
                reorder(this, new BeaconsEventArgs(BeaconActivity.GetSortable()));
            }

            Members.ItemClick += (sender, e) =>
            {
                Intent mIntent = new Intent(Activity, typeof(Participant));
                mIntent.PutExtra("IDBooth", Data.Booths[e.Position].Id.ToString());
                StartActivity(mIntent);
            };
            return view;
        }

        public override void OnDestroyView()
        {
            BeaconActivity.Events.ChangeActiveBeaconList -= reorder;
            base.OnDestroyView();
        }
    }
}
