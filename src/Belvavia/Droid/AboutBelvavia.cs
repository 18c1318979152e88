/*
 * Shows the Belvavia info screen from Dictionary.GetCurrentInfo(): a description, a key/value list
 * built from Info.Dictionary, underlined and tinted contact links, and a list of subjects from
 * Info.Subject. Rows are inflated by hand and appended to two LinearLayouts instead of going
 * through a list adapter, so every entry is created up front and appears in enumeration order.
 * Click handlers on phone, email and site launch dial, send and view intents with values captured
 * when the view was built.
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
using RadiusNetworks.IBeaconAndroid;
using Xamarin;
using Android.Graphics;
using Android.Text;
using Android.Net;
using Android.Views.InputMethods;
using Android.Text.Format;
using Android.Util;
using Android.Support.V4.App;


namespace Belvavia.Droid
{
    class AboutBelvavia : Android.Support.V4.App.Fragment
    {
        public AboutBelvavia() { }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, null);

            View view = inflater.Inflate(Resource.Layout.AboutBelvavia, container, false);

            // Fetched once; every later step and all three click handlers read this same object.
            Info BelvaviaInfo = Dictionary.GetCurrentInfo();

            TextView phoneView = (TextView)view.FindViewById(Resource.Id.Phone);
            phoneView.Typeface = Types.GetCoreSansE55Medium();
            TextView emailView = (TextView)view.FindViewById(Resource.Id.Email);
            emailView.Typeface = Types.GetCoreSansE55Medium();
            TextView siteView = (TextView)view.FindViewById(Resource.Id.Site);
            siteView.Typeface = Types.GetCoreSansE55Medium();    
            TextView descriptionView = (TextView)view.FindViewById(Resource.Id.AboutText);
            descriptionView.Typeface = Types.GetCoreSansE55Medium();
            descriptionView.SetTextKeepState(BelvaviaInfo.Description);
            LinearLayout dictionatyLayout = (LinearLayout)view.FindViewById(Resource.Id.dictionarylayout);
            // One row per entry, with the key in First and the value in Second; an empty
            // Dictionary leaves the layout with no rows.
            foreach (ContentDictionary content in BelvaviaInfo.Dictionary)
            {
                // Inflated without a parent, so the row's root layout attributes are not turned
                // into layout params; AddView then gives it the LinearLayout's default params.
                View viewDictionaryRow = inflater.Inflate(Resource.Layout.InfoDictionaryDataListRow, null);
                TextView keyView = viewDictionaryRow.FindViewById<TextView>(Resource.Id.First);
                keyView.Typeface = Types.GetCoreSansE55Medium();
                TextView valueView = viewDictionaryRow.FindViewById<TextView>(Resource.Id.Second);
                valueView.Typeface = Types.GetCoreSansE55Medium();
                keyView.SetTextKeepState(content.Key);
                valueView.SetTextKeepState(content.Value);
                dictionatyLayout.AddView(viewDictionaryRow);
            }

            // Contact fields are wrapped in <u> and parsed as HTML before display, then coloured
            // RGB(237, 95, 95).
            phoneView.SetTextKeepState(Html.FromHtml("<u>" + BelvaviaInfo.Phone + "</u>"));
            phoneView.SetTextColor(Color.Rgb(237, 95, 95));
            emailView.SetTextKeepState(Html.FromHtml("<u>" + BelvaviaInfo.Email + "</u>"));
            emailView.SetTextColor(Color.Rgb(237, 95, 95));
            siteView.SetTextKeepState(Html.FromHtml("<u>" + BelvaviaInfo.Site + "</u>"));
            siteView.SetTextColor(Color.Rgb(237, 95, 95));

            LinearLayout subjectLayout = (LinearLayout)view.FindViewById(Resource.Id.listlayout);
            // Only content.Value is shown for subjects; the Key of each entry is not used here.
            foreach (ContentDictionary content in BelvaviaInfo.Subject)
            {
                View viewSubjectRow = inflater.Inflate(Resource.Layout.InfoSubjectsDataListRow, null);
                TextView subject = viewSubjectRow.FindViewById<TextView>(Resource.Id.Second);
                subject.Typeface = Types.GetCoreSansE55Medium();
                subject.SetTextKeepState(content.Value);
                subjectLayout.AddView(viewSubjectRow);
            }
            
            // Same three handlers as the developer screen: dial with the number filled in, a
            // chooser for a text/plain send with fixed subject and body, and a view intent for the
            // parsed site address.
            phoneView.Click += (sender, e) =>
            {
                var intent = new Intent(Intent.ActionDial);
                intent.SetData(Android.Net.Uri.Parse("tel:" + BelvaviaInfo.Phone));
                StartActivity(intent);
            };
            emailView.Click += (sender, e) =>
            {
                Intent mIntent = new Intent(Intent.ActionSend);
                mIntent.SetType("text/plain");
                mIntent.PutExtra(Intent.ExtraEmail, new string[] { BelvaviaInfo.Email });
                mIntent.PutExtra(Intent.ExtraSubject, "Subject");
                mIntent.PutExtra(Intent.ExtraText, "Content");
                StartActivity(Intent.CreateChooser(mIntent, "Send email..."));
            };
            siteView.Click += (sender, e) =>
            {
                Intent browserIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(BelvaviaInfo.Site));
                StartActivity(browserIntent);
            };
            return view;
        }
    }
}
