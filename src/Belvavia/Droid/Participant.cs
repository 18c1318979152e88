/*
 * Booth detail screen. The booth Id arrives as the string extra IDBooth, and the booth is looked
 * up in Data.Booths. Its header color, title, image gallery, location and info list are then
 * filled in, and tapping the header opens MapView.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Quarerel.Core.Data;
using Quarerel.Core;
using System.Collections.Generic;
using Android.Util;
using Android.Provider;
using System;
using Xamarin;
using System.Linq;
using Android.Views;

namespace Belvavia.Droid
{
	[Activity (Label = "Participant", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]			
	public class Participant : Activity
	{
		public Participant() { }

		public void HideActionBar() 
		{
		    var _actionBar = ActionBar;
		    _actionBar.SetDisplayShowHomeEnabled(false);
		    _actionBar.SetDisplayShowTitleEnabled(false);
		    _actionBar.Hide();
		}

		protected override void OnCreate (Bundle bundle)
		{
		    HideActionBar();
		    base.OnCreate(bundle);
		    SetContentView(Resource.Layout.participant);
		    List<Bitmap> images = new List<Bitmap>();
		    RelativeLayout header = this.FindViewById<RelativeLayout>(Resource.Id.participant_header);
		    LinearLayout color = this.FindViewById<LinearLayout>(Resource.Id.participant_header_color);
		    TextView title = this.FindViewById<TextView>(Resource.Id.speaker_name);
            header.Click += delegate
            {
                Intent map = new Intent(this, typeof(MapView));

                // SingleTop reuses a MapView already at the top of the stack instead of stacking a
                // second one.
                map.AddFlags(ActivityFlags.SingleTop);
                this.StartActivity(map);
            };
		    // Convert.ToInt32 gives 0 for a missing extra and throws for text that is not a
		    // number.
		    int IDBooth = Convert.ToInt32(Intent.GetStringExtra("IDBooth"));
		    Booth booth = Data.Booths.Find (x => x.Id == IDBooth);
		    try{
				color.SetBackgroundColor(Color.ParseColor(booth.HeaderColor));
		        title.SetTextColor(Color.White);
			}catch{
				color.SetBackgroundColor(Color.ParseColor("#361e40"));
				title.SetTextColor(Color.White);
			}
		    title.SetTextKeepState(booth.Title);
		    // The booth_st drawable is added once per booth image, or once when there are none.
		    // For example, 3 images give 3 bitmaps and 0 give 1, so the gallery always has at
		    // least one cell.
		    if (booth.Images.Count() == 0)
		    {
		        images.Add(BitmapFactory.DecodeResource(Resources, Resource.Drawable.booth_st));
		    }
		    else
		    {
		        for (int i = 0; i < booth.Images.Count(); i++)
		        {
		            images.Add(BitmapFactory.DecodeResource(Resources, Resource.Drawable.booth_st));
		        }
		    }
		    Gallery list = this.FindViewById<Gallery>(Resource.Id.gallery_booth_images);
			list.Adapter = new ImageAdapter(this, images, IDBooth);
			TextView location = this.FindViewById<TextView> (Resource.Id.booth_location);
		    location.SetTextKeepState (booth.Location);
		    ListView infolist = this.FindViewById<ListView>(Resource.Id.InfoList);
		    infolist.Adapter = new InfoListAdapter(this, booth.Info.ToList());
		}
	}
}
