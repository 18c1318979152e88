// Stand-in for Mono.Android's Android.Content, Android.OS, Android.Runtime, Android.Provider,
// Android.Bluetooth, Android.Net and Android.Util: only the members the app calls, doing what
// Android does for them on the stand-in device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content.Res;
using Android.Stub;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public AssetManager Assets
        {
            get { return new AssetManager(); }
        }

        public Resources Resources
        {
            get { return new Resources(); }
        }

        public ContentResolver ContentResolver
        {
            get { return new ContentResolver(); }
        }

        public void StartActivity(Intent intent)
        {
            Device.StartActivity(intent);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        /// <summary>
        /// Only the notification service is given here; every other name gives null, though Android
        /// serves many of them.
        /// </summary>
        public object GetSystemService(string name)
        {
            return name == "notification" ? Device.Notifications : null;
        }
    }

    public class ContentResolver
    {
    }

    [Flags]
    public enum ActivityFlags
    {
        SingleTop = 0x20000000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        internal readonly string Action;
        internal readonly Type Activity;
        private Android.Net.Uri data;
        private string type;
        private readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri) : this(action)
        {
            data = uri;
        }

        public Intent(Context context, Type type)
        {
            Activity = type;
        }

        public Intent SetData(Android.Net.Uri uri)
        {
            data = uri;
            return this;
        }

        public Intent SetType(string type)
        {
            this.type = type;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, string[] value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name)
        {
            object value;
            return extras.TryGetValue(name, out value) ? value as string : null;
        }

        /// <summary>
        /// The flags are dropped in this stub, so SingleTop has no effect, unlike Android.
        /// </summary>
        public Intent AddFlags(ActivityFlags flags)
        {
            return this;
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            // Android stores these under android.intent.extra.TITLE and
            // android.intent.extra.INTENT; the keys used here differ.
            chooser.extras["title"] = title;
            chooser.extras["intent"] = target;
            return chooser;
        }

        /// <summary>
        /// What the screen shows of an intent handed to another app.
        /// </summary>
        public override string ToString()
        {
            var parts = new List<string> { Action };
            if (data != null)
                parts.Add(data.ToString());
            if (type != null)
                parts.Add(type);
            foreach (var extra in extras)
                parts.Add(extra.Key + "=" + (extra.Value is string[] list ? string.Join(",", list) : extra.Value));
            return string.Join(" ", parts);
        }
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(Device.AppDir, "Assets", fileName));
        }
    }

    public class Resources
    {
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait = 1,
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    /// <summary>
    /// The stand-in device's own identity.
    /// </summary>
    public static class Build
    {
        public static readonly string Manufacturer = "Stand-in";
        public static readonly string Model = "Text phone";
        public static readonly string Device = "textphone";
        public static readonly string Serial = "TP0001";
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; private set; }

        public bool IsApplication { get; set; }
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// The app references no library that carries resources, so there are no ids to update.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// A fixed id is returned here for android_id, and null for every other name, whereas
            /// Android reads the device's own settings.
            /// </summary>
            public static string GetString(Android.Content.ContentResolver resolver, string name)
            {
                return name == AndroidId ? "7e57ab1e0d15c0de" : null;
            }
        }
    }
}

namespace Android.Bluetooth
{
    public class BluetoothAdapter
    {
        public static readonly BluetoothAdapter DefaultAdapter = new BluetoothAdapter();

        /// <summary>
        /// This always reports true and turns nothing on; on Android it starts the radio and can
        /// return false.
        /// </summary>
        public bool Enable()
        {
            return true;
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return text;
        }
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
    }
}
