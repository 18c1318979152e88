/*
 * Shows the event schedule as swipeable pages, one page for each distinct day found in the loaded
 * events, and opens on today's page when there is one. OnCreate builds one DayMonth per event and
 * collapses duplicates. It then filters the events for each remaining day and passes the day list
 * and the fragment array together to GenericFragmentPagerAdapter, so index i in both always refers
 * to the same day.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Webkit;
using Quarerel.Core.Data;

namespace Belvavia.Droid
{
    [Activity(Label = "ActionActivity")]
    public class ActionActivity : FragmentActivity
    {
        public GenericFragmentPagerAdapter adapter;

        public void HideActionBar()
        {
            var actionBar = ActionBar;
            actionBar.SetDisplayShowHomeEnabled(false);
            actionBar.SetDisplayShowTitleEnabled(false);
            actionBar.Hide();
        }

        protected override void OnCreate(Bundle bundle)
        {
            HideActionBar();

            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Actions);

            var days = new List<DayMonth>();
            foreach (Event e in Dictionary.Data.Events)
            {
                // An event starting on day 5 of month 6 gives DayMonth(5, 6, 6); a second event on
                // that date adds a duplicate that the grouping below removes.
                days.Add(new DayMonth(e.TimeStart.Day, e.TimeStart.Month, e.TimeStart.Month));
            }

            // Keeps the first entry per day of a month, so the same day number in two months
            // gives two pages.
            days = days.GroupBy(c => new { c.Day, c.NumberMonth }, (key, c) => c.FirstOrDefault()).ToList();

            var rooms = Dictionary.Data.Rooms;

            var Events = Dictionary.Data.Events;

            // The array is sized from the de-duplicated list, and the loop fills it in the same
            // order as days, so page i shows the events of days[i].
            Android.Support.V4.App.Fragment[] fragments = new Android.Support.V4.App.Fragment[days.Count];
            int i = 0;

            foreach (var day in days)
            {
                // Events are filtered by day and month, matching the grouping above.
                List<Event> Events1 = Events.Where(o => o.TimeStart.Day == day.Day && o.TimeStart.Month == day.NumberMonth).ToList();
                fragments[i] = new FragmentEventsList(Events1, rooms);
                i++;
            }

            adapter = new GenericFragmentPagerAdapter(SupportFragmentManager, days, fragments);

            var pager = FindViewById<ViewPager>(Resource.Id.viewPager);
            pager.Adapter = adapter;

            var now = System.DateTime.Now;
            // The grouping leaves at most one entry per day and month, so at most one page
            // matches; the year is not compared. With no match the pager stays on its first page.
            foreach (var day in days)
                if (day.Day == now.Day && day.NumberMonth == now.Month)
                    pager.SetCurrentItem(days.IndexOf(day), true);
        }
    }
}
