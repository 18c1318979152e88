/*
 * Shows a full-screen portrait guide with the action bar hidden. Three guide drawables are decoded
 * up front and shown as a swipeable Gallery through ImageAdapterGuide. A close button leaves the
 * screen the same way the back key does.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Quarerel.Core.Data;
using Quarerel.Core;
using System.Collections.Generic;
using Android.Provider;
using System;
using Xamarin;

namespace Belvavia.Droid
{
    [Activity(Label = "GuideForQuest", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]	
    public class GuideForQuest : Activity
    {
        public GuideForQuest() { }

        public void HideActionBar()
        {
            var _actionBar = ActionBar;
            _actionBar.SetDisplayShowHomeEnabled(false);
            _actionBar.SetDisplayShowTitleEnabled(false);
            _actionBar.Hide();
        }

        protected override void OnCreate(Bundle bundle)
        {
            HideActionBar();
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Guide);
            // All three bitmaps are decoded at full resource size before the adapter exists. The
            // adapter only wraps this list, so the list order is the page order.
            List<Bitmap> images = new List<Bitmap>();
            images.Add(BitmapFactory.DecodeResource(Resources, Resource.Drawable.guide_1));
            images.Add(BitmapFactory.DecodeResource(Resources, Resource.Drawable.guide_2));
            images.Add(BitmapFactory.DecodeResource(Resources, Resource.Drawable.guide_3));
            Gallery list = this.FindViewById<Gallery>(Resource.Id.gallery_booth_images);
            list.Adapter = new ImageAdapterGuide(this, images);
            Button close = this.FindViewById<Button>(Resource.Id.Guide_Close);
            close.Click += new EventHandler((option, eventargs) =>
            {
               // Default back handling finishes this activity and returns to the screen that
               // opened it.
               OnBackPressed();
            });
        }
    }
}
