/*
 * Main screen: a content frame whose fragment is swapped from a slide-out menu, toasts and system
 * notifications raised from core notifications, and ranged beacons passed on to BeaconActivity.
 * Navigation works in two steps. A tap on a menu item or on the about-developers text toggles the
 * menu and subscribes one Call* handler to the menu's ClEvent and one SetHeader* handler to
 * FrEvent. When ClEvent is raised, the Call* handler swaps the fragment, unsubscribes itself and
 * raises FrEvent, and the header handler sets the title and also unsubscribes. The beacon manager
 * is bound in OnCreate, scanning starts in OnIBeaconServiceConnect, and OnDestroy undoes both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Widget;
using Android.Webkit;
using Android.Views;
using RadiusNetworks.IBeaconAndroid;
using Quarerel.Core;
using Quarerel.Core.Data;
using Belvavia.Core;

namespace Belvavia.Droid
{
    [Activity(Label = "Belvavia.Android", Icon = "@drawable/icon", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MainActivity : FragmentActivity, IBeaconConsumer
    {
        public delegate void FragmentEvent(Object sender, EventArgs e);

        /// <summary>
        /// Raised by each Call* handler after it swaps the fragment; its subscribers are the
        /// one-shot SetHeader* handlers, so it usually holds at most the header handler for the
        /// last menu choice.
        /// </summary>
        public event FragmentEvent FrEvent;

        public class OnFragmentAppear : EventArgs
        {
            
        }
        private TextView header;
        /// <summary>
        /// Identifier shared by both regions built in the constructor.
        /// </summary>
        private const string NameBeacon = "Lol";

        private IBeaconManager _iBeaconManager;
        private MonitorNotifier _monitorNotifier;
        private RangeNotifier _rangeNotifier;
        private Region _monitoringRegion;
        private Region _rangingRegion;


        /// <summary>
        /// Runs before OnCreate, so the beacon manager and notifiers exist when OnCreate subscribes
        /// to them. Each pass of the loop replaces both regions, so afterwards they hold the
        /// regions for the last UUID returned. Null major and minor leave those parts of the region
        /// unrestricted.
        /// </summary>
        public MainActivity()
        {
            Types.InitTypes();
            _iBeaconManager = IBeaconManager.GetInstanceForApplication(this);
            _monitorNotifier = new MonitorNotifier();
            _rangeNotifier = new RangeNotifier();

            var uuids = Beacon.GetProximityUuids();
            foreach (var proximityUuid in uuids)
            {
                _rangingRegion = new Region(NameBeacon, proximityUuid, null, null);
                _monitoringRegion = new Region(NameBeacon, proximityUuid, null, null);
            }
        }

        public void HideActionBar()
        {
            var actionBar = ActionBar;
            actionBar.SetDisplayShowHomeEnabled(false);
            actionBar.SetDisplayShowTitleEnabled(false);
            actionBar.Hide();
        }

        protected override void OnCreate(Bundle bundle)
        {
            // FragmentHelper.CreateFragments must run before the fragment transaction below, which
            // reads FragmentHelper.MembersFragment.
            HideActionBar();
            FragmentHelper.CreateFragments();

            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Main);
            // The members page is the first content shown, before any menu choice.
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.FrameContainer, FragmentHelper.MembersFragment).Commit();

            // The menu is kept in a static field because the Call* handlers and the click handlers
            // below all reach it through LeftMenuInit.
            LeftMenuInit.menu = FindViewById<FlyOutContainer>(Resource.Id.FlayOutContainer);

            header = FindViewById<TextView>(Resource.Id.TBoothText);
            var ShowMenuButtonAboutDev = FindViewById<TextView>(Resource.Id.aboutDevelopers);
            // Toggling the menu and subscribing the handlers only schedules the page change; it
            // happens when the menu raises ClEvent, and both handlers remove themselves once they
            // have run.
            ShowMenuButtonAboutDev.Click += (sender, e) =>
                {
                    LeftMenuInit.menu.AnimatedOpened = !LeftMenuInit.menu.AnimatedOpened;
                    LeftMenuInit.menu.ClEvent += CallAboutDevelopers;
                    FrEvent += SetHeaderAboutDevelopersText;
                };

            var ShowMenuButton = FindViewById(Resource.Id.imageViewShowMenu);
            ShowMenuButton.Click += (sender, e) =>
                {
                    LeftMenuInit.menu.AnimatedOpened = !LeftMenuInit.menu.AnimatedOpened;
                };

            var list = FindViewById<ListView>(Resource.Id.left_drawer);
            list.Adapter = new MenuListAdapter(this, InitListMenu());
            // Flips the menu's state once at startup, whichever way FlyOutContainer starts.
            LeftMenuInit.menu.AnimatedOpened = !LeftMenuInit.menu.AnimatedOpened;

            // The switch compares display text with the strings from InitListMenu rather than
            // positions, because the quest item can be absent and shift the positions. Text that
            // matches no case subscribes nothing, so the menu only toggles.
            list.ItemClick += (sender, e) =>
                {
                    LeftMenuInit.menu.AnimatedOpened = !LeftMenuInit.menu.AnimatedOpened;
                    var item = (list.Adapter as MenuListAdapter).GetItem(e.Position);
                    switch(item.Content)
                    {
                        case "Участники" :
                            LeftMenuInit.menu.ClEvent += CallFragmentMembers;
                            FrEvent += SetHeaderMembersText;
                            break;

                        case "События" :
                            LeftMenuInit.menu.ClEvent += CallActions;
                            FrEvent += SetHeaderEventsText;
                            break;

                        case "Карта" :
                            LeftMenuInit.menu.ClEvent += CallMap;
                            FrEvent += SetHeaderMapText;
                            break;

                        case "Belvavia-квест" :
                            LeftMenuInit.menu.ClEvent += CallQuest;
                            FrEvent += SetHeaderQuestText;
                            break;

                        case "О выставке" :
                            LeftMenuInit.menu.ClEvent += CallAboutBelvavia;
                            FrEvent += SetHeaderAboutBelvaviaText;
                            break;
                    }
                };

            // Binding starts the connection to the beacon service; the manager then calls
            // OnIBeaconServiceConnect, which starts monitoring and ranging.
            _iBeaconManager.Bind(this);
            
            _monitorNotifier.EnterRegionComplete += EnteredRegion;
            _monitorNotifier.ExitRegionComplete += ExitedRegion;
            // These subscriptions match the removals in OnDestroy.
            _rangeNotifier.DidRangeBeaconsInRegionComplete += RangingBeaconsInRegion;

            // Removing before adding keeps this activity to a single subscription to the static
            // event; OnDestroy removes it.
            Quarerel.Core.Notification.Up -= PushNotification;
            Quarerel.Core.Notification.Up += PushNotification;
        }


        /// <summary>
        /// Handles Notification.Up from the core. All view work is posted through RunOnUiThread, so
        /// it runs on the UI thread whichever thread raised the event. An event-type notification
        /// shows only a custom toast, and tapping the toast opens the events page.
        /// </summary>
        public void PushNotification(object sender, NotificationEventArgs e)
        {
            var notificationManager = GetSystemService("notification") as NotificationManager;

            // The toast sits 30 pixels above the bottom edge and uses the shared Toast layout.
            // CancelAll clears any system notification already shown, such as an earlier booth
            // notice.
            if (e.Notification.Type == Quarerel.Core.Notification.NotificationType.Event)
            {
                RunOnUiThread(() =>
                {
                    var toast = new Toast(Application.Context);
                    var viewToast = LayoutInflater.Inflate(Resource.Layout.Toast, null);
                    var text = viewToast.FindViewById<TextView>(Resource.Id.TextToast);
                    text.SetTextKeepState(e.Notification.Title);
                    toast.SetGravity(GravityFlags.Bottom, 0, 30);
                    toast.Duration = ToastLength.Long;
                    toast.View = viewToast;
                    toast.Show();
                    notificationManager.CancelAll();
                    viewToast.Click += (sender5, e5) =>
                        {
                            CallActions(sender5, e5);
                            notificationManager.CancelAll();
                        };
                });
            }

            // Booth notifications replace any shown notification (id 0 after CancelAll) and also
            // show a toast; both open Participant for the booth. Item must be a Booth, otherwise
            // the cast yields null and Id throws.
            if (e.Notification.Type == Quarerel.Core.Notification.NotificationType.Booth)
            {
                var resultIntent = new Intent(this, typeof(Participant));
                resultIntent.PutExtra("IDBooth", (e.Notification.Item as Booth).Id.ToString());
                // Request code 0 with OneShot means the pending intent can be used only once, and
                // the notification it belongs to is posted below under id 0.
                var resultPendingIntent = PendingIntent.GetActivity(this, 0, resultIntent, PendingIntentFlags.OneShot);

                var notificationBuilder = new Android.App.Notification.Builder(this)
                .SetContentIntent(resultPendingIntent)
                .SetContentTitle("Belvavia-2015")
                .SetContentText(e.Notification.Title)
                .SetSmallIcon(Resource.Drawable.iconNotify);

                var notification = notificationBuilder.Build();
                notificationManager.CancelAll();
                notificationManager.Notify(0, notification);

                RunOnUiThread(() =>
                    {
                        var toast = new Toast(Application.Context);
                        var viewToast = LayoutInflater.Inflate(Resource.Layout.Toast, null);
                        var text = viewToast.FindViewById<TextView>(Resource.Id.TextToast);
                        text.SetTextKeepState(e.Notification.Title);
                        toast.SetGravity(GravityFlags.Bottom, 0, 30);
                        toast.Duration = ToastLength.Long;
                        toast.View = viewToast;
                        toast.Show();

                        // Tapping the toast clears the notifications and opens Participant with
                        // the same IDBooth extra, passed as a string, that the system notification
                        // carries.
                        viewToast.Click += (sender1, e1) => {
                            notificationManager.CancelAll();
                            var intent = new Intent(this, typeof(Participant));
                            intent.PutExtra("IDBooth", (e.Notification.Item as Booth).Id.ToString());
                            StartActivity(intent);
                        };
                    });
            }
        }
        /// <summary>
        /// Every Call* method follows the same pattern: it replaces the frame content, removes
        /// itself from ClEvent so that one menu choice causes one swap, and then raises FrEvent so
        /// the pending header handler can update the title.
        /// </summary>
        public void CallFragmentMembers(Object sender, EventArgs e)
        {
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.FrameContainer, FragmentHelper.MembersFragment).Commit();
            LeftMenuInit.menu.ClEvent -= CallFragmentMembers;

            if (FrEvent != null)
                FrEvent(sender, e);
        }

        public void CallMap(Object sender, EventArgs e)
        {
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.FrameContainer, FragmentHelper.MapFragment).Commit();
            LeftMenuInit.menu.ClEvent -= CallMap;

            if (FrEvent != null)
                FrEvent(sender, e);
        }

        /// <summary>
        /// If the fragment transaction or a FrEvent handler throws, this falls back to opening
        /// ActionActivity as its own activity instead of showing the events page in the frame.
        /// </summary>
        public void CallActions(Object sender, EventArgs e)
        {
            try{
                SupportFragmentManager.BeginTransaction().Replace(Resource.Id.FrameContainer, FragmentHelper.ActionsFragment).Commit();
                LeftMenuInit.menu.ClEvent -= CallActions;

                if (FrEvent != null)
                    FrEvent(sender, e);
            }
            catch 
            {
                var intent = new Intent(this, typeof (ActionActivity));
                StartActivity(intent);
            }
        } 


        public void CallAboutDevelopers(Object sender, EventArgs e)
        {
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.FrameContainer, FragmentHelper.AboutDevelopers).Commit();
            LeftMenuInit.menu.ClEvent -= CallAboutDevelopers;

            if (FrEvent != null)
                FrEvent(sender, e);
        } 


        public void CallAboutBelvavia(Object sender, EventArgs e)
        {
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.FrameContainer, FragmentHelper.AboutBelvavia).Commit();
            LeftMenuInit.menu.ClEvent -= CallAboutBelvavia;

            if (FrEvent != null)
                FrEvent(sender, e);
        } 


        public void CallQuest(Object sender, EventArgs e)
        {
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.FrameContainer, FragmentHelper.Quest).Commit();
            LeftMenuInit.menu.ClEvent -= CallQuest;

            if (FrEvent != null)
                FrEvent(sender, e);
        }

        /// <summary>
        /// Each SetHeader* handler sets the title for its page and removes itself from FrEvent, so
        /// it runs only for the menu choice that subscribed it.
        /// </summary>
        public void SetHeaderMembersText(Object sender, EventArgs e)
        {
            header.SetTextKeepState("Участники Belvavia 2015");
            FrEvent -= SetHeaderMembersText;
        }

        public void SetHeaderEventsText(Object sender, EventArgs e)
        {
            header.SetTextKeepState("События Belvavia 2015");
            FrEvent -= SetHeaderEventsText;
        }

        public void SetHeaderMapText(Object sender, EventArgs e)
        {
            header.SetTextKeepState("Карта Belvavia 2015");
            FrEvent -= SetHeaderMapText;
        }

        public void SetHeaderQuestText(Object sender, EventArgs e)
        {
            header.SetTextKeepState("Квест Belvavia 2015");
            FrEvent -= SetHeaderQuestText;
        }

        public void SetHeaderAboutBelvaviaText(Object sender, EventArgs e)
        {
            header.SetTextKeepState("О выставке Belvavia 2015");
            FrEvent -= SetHeaderAboutBelvaviaText;
        }


        public void SetHeaderAboutDevelopersText(Object sender, EventArgs e)
        {
            header.SetTextKeepState("О разработчике Belvavia 2015");
            FrEvent -= SetHeaderAboutDevelopersText;
        }

        /// <summary>
        /// Builds the menu entries in display order. The quest entry is added only when the current
        /// quest's Status is not 0, so the list has four or five items. Content must keep matching
        /// the case strings in the item-click switch.
        /// </summary>
        public List<ListItem> InitListMenu()
        {
            List<ListItem> ListItems = new List<ListItem>();

            string[] items = { "Участники", "События", "Карта", "Belvavia-квест", "О выставке" };

            var item = new ListItem();
            item.Content = items[0];
            item.Path = "MenuIcons/member.png";
            ListItems.Add(item);

            var item1 = new ListItem();
            item1.Content = items[1];
            item1.Path = "MenuIcons/bullhorn.png";
            ListItems.Add(item1);

            var item2 = new ListItem();
            item2.Content = items[2];
            item2.Path = "MenuIcons/map.png";
            ListItems.Add(item2);

            if (Dictionary.GetCurrentQuest().Status != 0)
            {
                var item3 = new ListItem();
                item3.Content = items[3];
                item3.Path = "MenuIcons/gift.png";
                ListItems.Add(item3);
            }

            var item4 = new ListItem();
            item4.Content = items[4];
            item4.Path = "MenuIcons/alert.png";
            ListItems.Add(item4);

            return ListItems;
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        void EnteredRegion(object sender, MonitorEventArgs e)
        {
        }

        void ExitedRegion(object sender, MonitorEventArgs e)
        {
        }

        /// <summary>
        /// Only non-empty batches are converted and passed to BeaconActivity.SetData, so an empty
        /// ranging result leaves the previous data in place. Each ranged beacon's Minor is also
        /// written to the console.
        /// </summary>
        void RangingBeaconsInRegion(object sender, RangeEventArgs e)
        {
            if (e.Beacons.Count > 0)
            {
                BeaconActivity.SetData(GetBeaconByCLBeacon(e.Beacons));
                foreach (IBeacon clbeacon in e.Beacons)
                {
                    Console.WriteLine(clbeacon.Minor);
                }
            }
        }

        /// <summary>
        /// Beacons whose local lookup returns null are dropped, so the array can be shorter than
        /// the input, or empty.
        /// </summary>
        private static Beacon[] GetBeaconByCLBeacon(ICollection<IBeacon> clBeacons)
        {
            var outputBeacons = new List<Beacon>();

            foreach (var clBeacon in clBeacons)
            {
                var beacon = GetBeaconByCLBeacon(clBeacon);
                if (beacon != null)
                    outputBeacons.Add(beacon);
            }

            return outputBeacons.ToArray();
        }

        /// <summary>
        /// Also passes the measured accuracy, which the region overload below leaves out.
        /// </summary>
        private static Beacon GetBeaconByCLBeacon(IBeacon clBeacon)
        {
            // The UUID is upper-cased to match stored beacons.
            return Beacon.GetLocalBeacon(clBeacon.ProximityUuid.ToUpper(), clBeacon.Major, clBeacon.Minor,clBeacon.Accuracy);
        }

        private static Beacon GetBeaconByCLBeaconRegion(Region clBeacon)
        {
            // Major and Minor are converted to text and parsed back into ints, which requires both
            // to be set on the region.
            return Beacon.GetLocalBeacon(clBeacon.ProximityUuid.ToString().ToUpper(), Int32.Parse(clBeacon.Major.ToString()), Int32.Parse(clBeacon.Minor.ToString()));
        }


        /// <summary>
        /// The notifiers are attached before scanning starts, so the first monitor and range
        /// callbacks already reach the handlers subscribed in OnCreate.
        /// </summary>
        public void OnIBeaconServiceConnect()
        {
            _iBeaconManager.SetMonitorNotifier(_monitorNotifier);
            _iBeaconManager.SetRangeNotifier(_rangeNotifier);
            _iBeaconManager.StartMonitoringBeaconsInRegion(_monitoringRegion);
            _iBeaconManager.StartRangingBeaconsInRegion(_rangingRegion);
        }

        /// <summary>
        /// Reverses OnCreate: it removes the event subscriptions, including the one to the static
        /// Notification.Up, stops both scans and unbinds from the beacon service.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            _monitorNotifier.EnterRegionComplete -= EnteredRegion;
            _monitorNotifier.ExitRegionComplete -= ExitedRegion;
            _rangeNotifier.DidRangeBeaconsInRegionComplete -= RangingBeaconsInRegion;
            Quarerel.Core.Notification.Up -= PushNotification;

            _iBeaconManager.StopMonitoringBeaconsInRegion(_monitoringRegion);
            _iBeaconManager.StopRangingBeaconsInRegion(_rangingRegion);

            _iBeaconManager.UnBind(this);
        }
    }
}
