/*
 * Launcher screen. The first time in a process it sets up Insights with a device id and
 * description, turns Bluetooth on, loads the data dictionary through DataManager and copies its
 * booths into Data.Booths. Every time, it then starts MainActivity, and NoHistory keeps it out of
 * the back stack.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Bluetooth;
using Android.Provider;

using Quarerel.Core;
using Quarerel.Core.Data;

using Xamarin;
using System;


namespace Belvavia.Droid
{    
	[Activity (Label = "Belvavia 2015", MainLauncher = true, NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/Theme.SplashActivity", Icon = "@drawable/icon")]			
    public class SplashScreen : Activity
    {
        /// <summary>
        /// Static, so the setup runs once per process even if the splash is created again.
        /// </summary>
        private static bool First = true;
		public SplashScreen() { }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (First)
            {

                Insights.Initialize("YOUR_INSIGHTS_API_KEY", this);
                string id_device = Settings.Secure.GetString(ContentResolver, Settings.Secure.AndroidId);
                // Manufacturer, model, device and serial are joined into one string, which goes to
                // both Insights and DataManager.
                string device = Build.Manufacturer + " " + Build.Model + " Device: " + Build.Device + " Serial:" + Build.Serial;
                Insights.Identify(id_device, new Dictionary<string, string>() { { "X-Xamarin-Identify-Guest", device } });
                BluetoothAdapter.DefaultAdapter.Enable();
                DataManager.Init(id_device, "dictionary.txt",device, new DateTime(2015,4,10,6,0,0));
                Data.Booths = Quarerel.Core.Data.Dictionary.Data.Booths;
                First = false;
            }
			StartActivity (typeof(MainActivity));
        }
    }
}
