/*
 * Shows the current quest's progress. It counts completed items; when all are done it shows a
 * completion screen with a code generated from the quest Id. Otherwise it shows the quest item
 * list with a status line, a guide link and, under some conditions, live reordering by active
 * beacons. OnResume refreshes the list and count, and OnDestroyView removes the beacon handler.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using Quarerel.Core;
using Quarerel.Core.Data;
using Fragment = Android.Support.V4.App.Fragment;
using System.Linq;
using Xamarin;
using System.Collections.Generic;
using Android.Provider;
using Android.Content;

namespace Belvavia.Droid
{
    class Quest : Fragment
    {
        private ListView Quests;
        private TextView statusQuest;
        private View view;
        /// <summary>
        /// Number of completed items in the current quest, recounted on creation and on each
        /// resume.
        /// </summary>
        int counter;
        /// <summary>
        /// Kept so that the same delegate instance can be removed in OnDestroyView. It stays null
        /// when no subscription was made.
        /// </summary>
        private EventHandler<BeaconsEventArgs> reorder;

        public Quest() {}
        private void UpdateList()
        {
            (Quests.Adapter as QuestAdapter).NotifyDataSetChanged();
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, null);
                    counter = 0;
                    foreach (QuestItem item in Dictionary.GetCurrentQuest().Items)
                    {
                        if (item.IsCompleted())
                            counter++;
                    }
            // This also counts as complete when the quest has no items, since 0 equals 0.
            if (counter == Dictionary.GetCurrentQuest().Items.Count())
            {
                // Quests and statusQuest stay null in this branch, and OnResume depends on that
                // when it checks Quests.
                view = inflater.Inflate(Resource.Layout.quest_fragment_guide_end, container, false);
                Button code = view.FindViewById<Button> (Resource.Id.quest_code);
				code.SetTextKeepState ("    " + DeviceInfo.CodeGenerate (Dictionary.GetCurrentQuest ().Id) + "    ");
            }
            else
            {
                view = inflater.Inflate(Resource.Layout.quest_fragment_list, container, false);
                Quests = view.FindViewById<ListView>(Resource.Id.QuestList);
                Quests.Adapter = new QuestAdapter(Activity, Dictionary.GetCurrentQuest().Items);
                statusQuest = view.FindViewById<TextView>(Resource.Id.QuestComponent);
                statusQuest.SetTextKeepState("Посещено " + counter + " из " + Dictionary.GetCurrentQuest().Items.Count() + " стендов ");
                LinearLayout linearguide = this.view.FindViewById<LinearLayout>(Resource.Id.linearQuestGuide);
                // The guide opens by itself only on a first start while Data.status is set.
                // Clearing the flag first keeps later views from opening it again.
                if (DeviceInfo.FirstStart && Data.status) {
                    
                        Intent intent = new Intent(Activity, typeof(GuideForQuest));
                    Data.status = false;
                        StartActivity(intent);
                }
                // The guide row lets the user reopen the guide at any time.
                linearguide.Click += new EventHandler((sender, e) =>
                {
                    Intent intent = new Intent(Activity, typeof(GuideForQuest));
                    StartActivity(intent);
                });
                // Beacon reordering is subscribed only if the list was not touched and the menu
                // was closed when the view was created; it starts from the beacons active now, and
                // OnDestroyView unsubscribes it.
                if (Data.Touched == false) {
                if (LeftMenuInit.menu.opened == false)
                {
                    BeaconActivity.Events.ChangeActiveBeaconList += reorder = ((sender, e) =>
                    {
                        // Errors while the handler runs are swallowed. This includes errors from
                        // lambdas that RunOnUiThread runs at once when the event already arrives
                        // on the UI thread.
                        try
                        {
                        // Beacons are walked in reverse and each match is moved to the top, so the
                        // first beacon in e.Beacons ends up first. Example: A, B, C is processed
                        // as C, B, A, leaving A, B, C at the top. The list is changed on the UI
                        // thread, where it is drawn and read.
                        Activity.RunOnUiThread(() => {
                            foreach (Beacon beacon in e.Beacons.Reverse())
                            {
                                QuestItem tmpfind = (Quests.Adapter as QuestAdapter).items.ToList().Find(questItem => questItem.BeaconId == beacon.Id);
                                if (tmpfind != null)
                                {
                                    (Quests.Adapter as QuestAdapter).items.Remove(tmpfind);
                                    (Quests.Adapter as QuestAdapter).items.Insert(0, tmpfind);
                                }
                                else continue;
                            }
                        });
				            // The refresh runs only if the list is still untouched and the menu
				            // still closed when the event arrives. Both lambdas go through
				            // RunOnUiThread in this order, so the refresh follows the reorder.
				            if (Data.Touched == false && LeftMenuInit.menu.opened == false) {
				                Activity.RunOnUiThread (() => {
				                (Quests.Adapter as QuestAdapter).NotifyDataSetChanged ();
				            });
				                }
                        }
                        catch { }
                    });
                    reorder(this, new BeaconsEventArgs(BeaconActivity.GetSortable()));
                }
                }
                Quests.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs e)
                {
					Intent intent = new Intent(Activity, typeof(QuestPerform));
					// The clicked position is looked up in the quest's own Items, and that item's
					// Id is passed as the IDQuest string extra.
					intent.PutExtra("IDQuest", Dictionary.GetCurrentQuest().Items[e.Position].Id.ToString());
					StartActivity(intent);
                };
            }
            return view;
        }

        public override void OnResume()
        {
            // Quests is null when the completion layout was shown, so there is then nothing to
            // refresh.
            if (Quests != null)
            {
                (Quests.Adapter as QuestAdapter).NotifyDataSetChanged();
                counter = 0;
                foreach (QuestItem item in Dictionary.GetCurrentQuest().Items)
                {
                    if (item.IsCompleted())
                        counter++;
                }
                statusQuest.SetTextKeepState("Посещено " + counter + " из " + Dictionary.GetCurrentQuest().Items.Count() + " стендов ");
                
            }
            base.OnResume();
        }

        public override void OnDestroyView()
        {
            // Removing a null delegate does nothing, so this also holds when no handler was
            // subscribed.
            BeaconActivity.Events.ChangeActiveBeaconList -= reorder;
            base.OnDestroyView();
        }
    }
}
