// The stand-in device that runs the app: one UI thread with a loop of posted work, the launcher
// and activity stack, the layout inflater, toasts, notifications, intents handed to other apps,
// the beacon radio's air, and the screen drawn as text. The phone (stubs/Phone) drives it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using RadiusNetworks.IBeaconAndroid;

namespace Android.Stub
{
    public static class Device
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private static readonly List<Activity> stack = new List<Activity>();
        private static readonly List<string> events = new List<string>();
        private static Thread ui;
        private static Dictionary<string, Dictionary<string, int>> resources;
        private static View toast;
        private static DateTime toastUntil;

        internal static readonly NotificationManager Notifications = new NotificationManager();

        /// <summary>
        /// The beacons in the air now.
        /// </summary>
        internal static List<IBeacon> Air = new List<IBeacon>();

        /// <summary>
        /// The folder of the app's assembly, holding its Assets and Resources.
        /// </summary>
        public static string AppDir { get; private set; }

        /// <summary>
        /// Starts the UI loop and launches the app's MainLauncher activity.
        /// </summary>
        public static void Boot(Assembly app)
        {
            AppDir = Path.GetDirectoryName(app.Location);
            var designer = app.GetCustomAttribute<ResourceDesignerAttribute>();
            resources = app.GetType(designer.FullName).GetNestedTypes().ToDictionary(t => t.Name,
                t => t.GetFields().Where(f => f.IsLiteral).ToDictionary(f => f.Name, f => (int)f.GetRawConstantValue()));
            Application.Context = new Application();
            ui = new Thread(() =>
            {
                foreach (var work in queue.GetConsumingEnumerable())
                    Guard(work);
            }) { IsBackground = true, Name = "UI" };
            ui.Start();
            var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            StartActivity(new Intent(Application.Context, launcher));
            Settle();
        }

        public static void Post(Action work)
        {
            queue.Add(work);
        }

        public static void RunOnUiThread(Action work)
        {
            if (Thread.CurrentThread == ui)
                work();
            else
                Post(work);
        }

        /// <summary>
        /// An exception that escapes the app's code is shown on the next screen.
        /// </summary>
        internal static void Guard(Action work)
        {
            try
            {
                work();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                lock (events)
                    events.Add("crash: " + (e.InnerException ?? e).Message);
            }
        }

        private static T OnUi<T>(Func<T> work)
        {
            var result = new TaskCompletionSource<T>();
            Post(() =>
            {
                try
                {
                    result.SetResult(work());
                }
                catch (Exception e)
                {
                    result.SetException(e);
                }
            });
            return result.Task.Result;
        }

        /// <summary>
        /// Lets the UI loop run until no work is left in it.
        /// </summary>
        public static void Settle()
        {
            for (int i = 0; i < 50 && OnUi(() => queue.Count) > 0; i++)
            {
            }
        }

        internal static int Id(string kind, string name)
        {
            return resources[kind][name];
        }

        internal static string Name(string kind, int value)
        {
            return resources[kind].FirstOrDefault(r => r.Value == value).Key;
        }

        internal static string DrawablePath(int id)
        {
            return Path.Combine(AppDir, "Resources", "drawable", Name("Drawable", id) + ".png");
        }

        /// <summary>
        /// Reads Resources/layout/NAME.axml into views: stand-in widgets, or the app's own view
        /// types by their full name.
        /// </summary>
        internal static View Inflate(int layout, Context context)
        {
            var file = Path.Combine(AppDir, "Resources", "layout", Name("Layout", layout) + ".axml");
            return Build(XDocument.Load(file).Root, context);
        }

        private static View Build(XElement element, Context context)
        {
            string name = element.Name.LocalName;
            Type type = typeof(View).Assembly.GetTypes().FirstOrDefault(t => t.Name == name.Split('.').Last() && typeof(View).IsAssignableFrom(t))
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false, true)).First(t => t != null);
            var view = (View)type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) }).Invoke(new object[] { context, null });
            string id = (string)element.Attribute(AndroidNs + "id");
            string text = (string)element.Attribute(AndroidNs + "text");
            string src = (string)element.Attribute(AndroidNs + "src");
            string visibility = (string)element.Attribute(AndroidNs + "visibility");
            if (id != null)
                view.Id = Id("Id", id.Split('/').Last());
            if (text != null)
                ((TextView)view).Text = text;
            if (src != null)
                ((ImageView)view).SetImageResource(Id("Drawable", src.Split('/').Last()));
            if (visibility != null)
                view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Build(child, context));
            return view;
        }

        /// <summary>
        /// The view with that id in the tree, the root included; only shown ones when visibleOnly.
        /// </summary>
        internal static View Find(View root, int id, bool visibleOnly)
        {
            if (root == null || (visibleOnly && root.Visibility != ViewStates.Visible))
                return null;
            if (root.Id == id)
                return root;
            return root.Children.ToList().Select(child => Find(child, id, visibleOnly)).FirstOrDefault(v => v != null);
        }

        private static Activity Top
        {
            get { return stack.LastOrDefault(); }
        }

        /// <summary>
        /// An intent naming an activity starts it on a later turn of the UI loop; one with only an
        /// action goes to another app.
        /// </summary>
        internal static void StartActivity(Intent intent)
        {
            if (intent.Activity == null)
            {
                lock (events)
                    events.Add("opened in another app: " + intent);
                return;
            }
            Post(() =>
            {
                var activity = (Activity)Activator.CreateInstance(intent.Activity);
                activity.Intent = intent;
                var below = Top;
                if (below != null && below.Resumed)
                    below.Pause();
                if (below != null && below.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                {
                    stack.Remove(below);
                    below.Destroy();
                }
                stack.Add(activity);
                activity.Create();
                activity.Resume();
            });
        }

        internal static void Finish(Activity activity)
        {
            Post(() =>
            {
                if (!stack.Remove(activity))
                    return;
                if (activity.Resumed)
                    activity.Pause();
                activity.Destroy();
                if (Top != null && !Top.Resumed)
                    Top.Resume();
            });
        }

        internal static void ShowToast(View view, double seconds)
        {
            RunOnUiThread(() =>
            {
                toast = view;
                toastUntil = DateTime.Now.AddSeconds(seconds);
            });
        }

        private static View Toast
        {
            get { return DateTime.Now < toastUntil ? toast : null; }
        }

        /// <summary>
        /// Taps the shown view with that id, in the top activity, else in the toast; the tap goes
        /// to the nearest view from there upwards that takes clicks.
        /// </summary>
        public static string Tap(string id)
        {
            return OnUi(() =>
            {
                int value;
                if (!resources["Id"].TryGetValue(id, out value))
                    return "no id " + id;
                var view = Find(Top?.ContentView, value, true) ?? Find(Toast, value, true);
                if (view == null)
                    return "not on screen: #" + id;
                while (view != null && !view.Clickable)
                    view = view.Parent;
                view?.PerformClick();
                return null;
            });
        }

        /// <summary>
        /// Taps row N of a list or gallery, or turns a pager to page N.
        /// </summary>
        public static string Item(string id, int position)
        {
            return OnUi(() =>
            {
                var view = Find(Top?.ContentView, Id("Id", id), true);
                if (view == null)
                    return "not on screen: #" + id;
                if (view is Android.Support.V4.View.ViewPager pager)
                    pager.SetCurrentItem(position, true);
                else if (view is AdapterView list && position < list.BuildRows().Count)
                    list.PerformItemClick(position);
                else
                    return "no row " + position + " in #" + id;
                return null;
            });
        }

        public static void Back()
        {
            OnUi(() =>
            {
                Top?.OnBackPressed();
                return 0;
            });
        }

        public static void TapNotification()
        {
            OnUi(() =>
            {
                Notification shown;
                lock (Notifications.Shown)
                    shown = Notifications.Shown.Values.LastOrDefault();
                shown?.ContentIntent?.Send();
                return 0;
            });
        }

        /// <summary>
        /// Sets the beacons in the air: UUID, major, minor and the accuracy the radio reads.
        /// </summary>
        public static void SetBeacons(IEnumerable<(string Uuid, int Major, int Minor, double Accuracy)> beacons)
        {
            Air = beacons.Select(b => new IBeacon(b.Uuid, b.Major, b.Minor, b.Accuracy)).ToList();
        }

        /// <summary>
        /// The top activity's views, one a line, then the toast, the notifications and what
        /// happened outside the app since the last screen.
        /// </summary>
        public static string Screen()
        {
            Settle();
            return OnUi(() =>
            {
                var text = new StringBuilder();
                text.AppendLine("[" + (Top == null ? "home screen" : Top.GetType().Name) + "]");
                Draw(Top?.ContentView, 1, "", text);
                if (Toast != null)
                {
                    text.AppendLine("toast:");
                    Draw(Toast, 1, "", text);
                }
                lock (Notifications.Shown)
                    foreach (var n in Notifications.Shown.Values)
                        text.AppendLine("notification: " + n.Title + ": " + n.Text);
                lock (events)
                {
                    events.ForEach(e => text.AppendLine(e));
                    events.Clear();
                }
                return text.ToString();
            });
        }

        private static void Draw(View view, int depth, string prefix, StringBuilder text)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
                return;
            string id = view.Id == 0 ? "" : "#" + Name("Id", view.Id) + " ";
            text.Append(' ', depth * 2).Append(prefix).Append(id).Append(view.GetType().Name).AppendLine(view.Describe());
            if (view is AdapterView list)
            {
                var rows = list.BuildRows();
                for (int i = 0; i < rows.Count; i++)
                    Draw(rows[i], depth + 1, i + ": ", text);
                return;
            }
            foreach (var child in view.Children.ToList())
                Draw(child, depth + 1, "", text);
        }
    }
}
