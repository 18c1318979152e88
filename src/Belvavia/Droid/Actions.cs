/*
 * Builds a schedule screen. ActionsFragment groups Dictionary.Data.Events by calendar day, creates
 * one FragmentEventsList per day and hosts them in a ViewPager, jumping to today's page when one
 * exists. Each FragmentEventsList walks the room list and, for rooms with events that day, adds a
 * room header followed by that room's event rows, marking any event running at build time.
 * DayMonth holds the day, month number and a month name for each page.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Quarerel.Core.Data;
using Xamarin;
using Android.Support.V4.App;


using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Hardware.Display;

using Android.Support.V4.View;



namespace Belvavia.Droid
{
    class ActionsFragment : Android.Support.V4.App.Fragment
    {
        public GenericFragmentPagerAdapter adapter;

        public ActionsFragment()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, null);

            View view = inflater.Inflate(Resource.Layout.Actions, container, false);


            // One DayMonth per event, then only the first entry for each day of a month is kept.
            // Pages follow the order in which days first appear in Dictionary.Data.Events.
            List<DayMonth> DaysInRow = new List<DayMonth>();
            foreach (Quarerel.Core.Data.Event item in Dictionary.Data.Events)
            {
                // The month is passed twice: once kept as the number and once turned into a name.
                // An event starting on 5 March gives DayMonth(5, 3, 3).
                DaysInRow.Add(new DayMonth(item.TimeStart.Day, item.TimeStart.Month, item.TimeStart.Month));
            }

            // The anonymous key compares by value and leaves out the year; events at 10:00 and
            // 14:00 on 5 March plus one on 6 March give two entries.
            DaysInRow = DaysInRow.GroupBy(c => new { c.Day, c.NumberMonth }).Select(c => c.FirstOrDefault()).ToList();

            var rooms = Dictionary.Data.Rooms;
            var events = Dictionary.Data.Events;

            // Page i of the pager shows DaysInRow[i], so this array must stay in the same order
            // and size as DaysInRow.
            Android.Support.V4.App.Fragment[] listOfFragmentsEventsInRow = new Android.Support.V4.App.Fragment[DaysInRow.Count];

            int position = 0;
            foreach (DayMonth day in DaysInRow)
            {
                // Matches by day and month only, the same key as the grouping, so every grouped
                // day has at least one event.
                var eventsInDay = events.Where(o => o.TimeStart.Day == day.Day && o.TimeStart.Month == day.NumberMonth).ToList();
                listOfFragmentsEventsInRow[position] = new FragmentEventsList(eventsInDay, rooms);
                position++;
            }

            // ChildFragmentManager is used because the day pages live inside this fragment's own
            // view.
            adapter = new GenericFragmentPagerAdapter(ChildFragmentManager, DaysInRow, listOfFragmentsEventsInRow);

            ViewPager vp = view.FindViewById<ViewPager>(Resource.Id.viewPager);
            vp.Adapter = adapter;

            DateTime dt = DateTime.Now;
            foreach (var day in DaysInRow)
            {
                // Days are unique by day and month, so at most one page matches; with no match the
                // pager stays on its first page.
                if (day.Day == dt.Day && day.NumberMonth == dt.Month)
                {
                    vp.SetCurrentItem(DaysInRow.IndexOf(day), true);
                }
            }

            return view;
        }
    }




    public class FragmentEventsList : Android.Support.V4.App.Fragment
    {
        private List<Quarerel.Core.Data.Event> eventsInDay = new List<Quarerel.Core.Data.Event>();
        private List<Quarerel.Core.Data.Room> rooms = new List<Quarerel.Core.Data.Room>();

        /// <summary>
        /// Android recreates a fragment through its empty constructor; the page is then empty.
        /// </summary>
        public FragmentEventsList()
        {
        }

        public FragmentEventsList(List<Quarerel.Core.Data.Event> _eventsInDay, List<Quarerel.Core.Data.Room> _rooms)
        {
            // Both lists are kept by reference, not copied.
            eventsInDay = _eventsInDay;
            rooms = _rooms;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.ActionsList, container, false);
            LinearLayout containerInLayout = view.FindViewById<LinearLayout>(Resource.Id.ActionsContainer);



            // Rooms set the order of the sections. An event whose RoomId matches no room is not
            // shown, and a room with no events gets no header.
            foreach (var room in rooms)
            {
                var eventsInThisRoom = eventsInDay.Where(o => o.RoomId == room.Id).ToList();
                if (eventsInThisRoom.Count > 0)
                {
                    View viewRoom = inflater.Inflate(Resource.Layout.RoomRowView, container, false);
                    TextView textRoom = viewRoom.FindViewById<TextView>(Resource.Id.Name);
                    textRoom.Typeface = Types.GetCoreSansE55Medium();
                    TextView addressRoom = viewRoom.FindViewById<TextView>(Resource.Id.Description);
                    addressRoom.Typeface = Types.GetCoreSansE55Medium();
                    textRoom.SetTextKeepState(room.Title);
                    addressRoom.SetTextKeepState(room.Address);
                    containerInLayout.AddView(viewRoom);
                    foreach (var item in eventsInThisRoom)
                    {
                        View viewEvent = inflater.Inflate(Resource.Layout.EventRowView, container, false);
                        TextView textText = viewEvent.FindViewById<TextView>(Resource.Id.Name);
                        textText.Typeface = Types.GetCoreSansE55Medium();
                        TextView timeEvent = viewEvent.FindViewById<TextView>(Resource.Id.Time);
                        timeEvent.Typeface = Types.GetCoreSansE55Medium();
                        ImageView nowICon = viewEvent.FindViewById<ImageView>(Resource.Id.IconNow);
                        // Hidden by default; shown only for an event that is running at the moment
                        // this view is built, with no later refresh.
                        nowICon.Visibility = ViewStates.Invisible;

                        // Hours and minutes are zero-padded, so 9:05 to 10:30 shows as
                        // 09:05-10:30.
                        timeEvent.SetTextKeepState(item.TimeStart.Hour.ToString("00") + ":" + item.TimeStart.Minute.ToString("00") + "-" + item.TimeEnd.Hour.ToString("00") + ":" + item.TimeEnd.Minute.ToString("00"));
                        textText.SetTextKeepState(item.Title);
                        DateTime currentDate = DateTime.Now;
                        // Both bounds are strict, so at exactly TimeStart or TimeEnd the event is
                        // not marked.
                        if ((currentDate > item.TimeStart) && (currentDate < item.TimeEnd))
                        {
                            nowICon.Visibility = ViewStates.Visible;
                            timeEvent.SetTextColor(Android.Graphics.Color.Rgb(221, 18, 123));
                        }

                        containerInLayout.AddView(viewEvent);
                    }
                }
            }

            return view;
        }
    }
    public class DayMonth
    {
        public DayMonth(int _day, int _numbermonth, int _month)
        {
            this.Day = _day;
            this.NumberMonth = _numbermonth;
            // Any number outside 1 to 12 gets the default string instead of a month name.
            this.Month = ConvertMonth(_month);
        }
        public int Day { set; get; }
        public int NumberMonth { get; set; }
        public string Month { set; get; }

        /// <summary>
        /// Returns Russian month names in the genitive form used after a day number.
        /// </summary>
        private string ConvertMonth(int _month)
        {
            switch (_month)
            {
                case 1: { return "Января"; }
                case 2: { return "Февраля"; }
                case 3: { return "Марта"; }
                case 4: { return "Апреля"; }
                case 5: { return "Мая"; }
                case 6: { return "Июня"; }
                case 7: { return "Июля"; }
                case 8: { return "Августа"; }
                case 9: { return "Сентября"; }
                case 10: { return "Октября"; }
                case 11: { return "Ноября"; }
                case 12: { return "Декабря"; }
                default: { return "Нет."; }
            }
        }
    }
}
