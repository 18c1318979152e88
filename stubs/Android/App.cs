// Stand-in for Mono.Android's Android.App: activities, the action bar, toasts' host, the
// notification manager and pending intents, as the stand-in device runs them.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Stub;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; internal set; }
    }

    /// <summary>
    /// Hide and both display settings do nothing in this stub, whereas Android changes the action
    /// bar that is shown.
    /// </summary>
    public class ActionBar
    {
        public void SetDisplayShowHomeEnabled(bool showHome)
        {
        }

        public void SetDisplayShowTitleEnabled(bool showTitle)
        {
        }

        public void Hide()
        {
        }
    }

    public class Activity : Context
    {
        internal View ContentView;
        internal bool Resumed;

        public Intent Intent { get; set; }

        public ActionBar ActionBar { get; } = new ActionBar();

        public LayoutInflater LayoutInflater
        {
            get { return new LayoutInflater(this); }
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public void Finish()
        {
            Device.Finish(this);
        }

        internal void Create() { OnCreate(null); }
        internal void Resume() { Resumed = true; OnResume(); }
        internal void Pause() { Resumed = false; OnPause(); }
        internal void Destroy() { OnDestroy(); }

        public void SetContentView(int layoutResID)
        {
            SetContentView(LayoutInflater.Inflate(layoutResID, null));
        }

        public void SetContentView(View view)
        {
            ContentView = view;
        }

        public View FindViewById(int id)
        {
            return ContentView == null ? null : ContentView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public void RunOnUiThread(Action action)
        {
            Device.RunOnUiThread(action);
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
    }

    public class PendingIntent : Java.Lang.Object
    {
        private readonly Intent intent;
        private readonly PendingIntentFlags flags;
        private bool sent;

        private PendingIntent(Intent intent, PendingIntentFlags flags)
        {
            this.intent = intent;
            this.flags = flags;
        }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(intent, flags);
        }

        /// <summary>
        /// A OneShot intent can be sent once only.
        /// </summary>
        internal void Send()
        {
            // A second Send of a OneShot intent is silently dropped here, where Android throws a
            // CanceledException.
            if (sent && flags.HasFlag(PendingIntentFlags.OneShot))
                return;
            sent = true;
            Device.StartActivity(intent);
        }
    }

    public class Notification : Java.Lang.Object
    {
        internal string Title;
        internal string Text;
        internal PendingIntent ContentIntent;

        public class Builder
        {
            private readonly Notification notification = new Notification();

            public Builder(Context context)
            {
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                notification.ContentIntent = intent;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            /// <summary>
            /// The icon is ignored in this stub, unlike Android, which shows it in the status bar.
            /// </summary>
            public Builder SetSmallIcon(int icon)
            {
                return this;
            }

            public Notification Build()
            {
                return notification;
            }
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal readonly SortedDictionary<int, Notification> Shown = new SortedDictionary<int, Notification>();

        public void Notify(int id, Notification notification)
        {
            lock (Shown)
                Shown[id] = notification;
        }

        public void CancelAll()
        {
            lock (Shown)
                Shown.Clear();
        }
    }
}
