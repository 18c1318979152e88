/*
 * Builds a contact screen for the current developer. It inflates the About layout, sets one
 * typeface on four text views and fills them from Dictionary.GetCurrentDeveloper(). Phone, email
 * and site are underlined, tinted and made clickable, and each click hands an Intent to another
 * app through StartActivity. The developer object is read once, when the view is built, and the
 * click handlers keep using that same object.
 */
using System;
using System.Collections.Generic;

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
    class About : Android.Support.V4.App.Fragment
    {
        public About() { }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, null);

            // Passing false gives the root layout parameters sized for container without attaching
            // it; the fragment manager adds the returned view itself.
            View view = inflater.Inflate(Resource.Layout.About, container, false);

            TextView descriptionView = (TextView)view.FindViewById(Resource.Id.Description);
            descriptionView.Typeface = Types.GetCoreSansE55Medium();
            TextView phoneView = (TextView)view.FindViewById(Resource.Id.Phone);
            phoneView.Typeface = Types.GetCoreSansE55Medium();
            TextView emailView = (TextView)view.FindViewById(Resource.Id.Email);
            emailView.Typeface = Types.GetCoreSansE55Medium();
            TextView siteView = (TextView)view.FindViewById(Resource.Id.Site);
            siteView.Typeface = Types.GetCoreSansE55Medium();

            Developer currentDeveloper = Dictionary.GetCurrentDeveloper();

            descriptionView.SetTextKeepState(currentDeveloper.Description);
            // The value is wrapped in <u> and parsed as HTML, so any markup or entities inside the
            // phone text are interpreted rather than shown literally.
            phoneView.SetTextKeepState(Html.FromHtml("<u>" + currentDeveloper.Phone + "</u>"));
            phoneView.SetTextColor(Color.Rgb(237, 95, 95));
            emailView.SetTextKeepState(Html.FromHtml("<u>" + currentDeveloper.Email + "</u>"));
            emailView.SetTextColor(Color.Rgb(237, 95, 95));
            siteView.SetTextKeepState(Html.FromHtml("<u>" + currentDeveloper.Site + "</u>"));
            siteView.SetTextColor(Color.Rgb(237, 95, 95));
            phoneView.Click += (sender, e) =>
            {
                // ActionDial opens the dialer with the number filled in; the user still places the
                // call.
                var intent = new Intent(Intent.ActionDial);
                intent.SetData(Android.Net.Uri.Parse("tel:" + currentDeveloper.Phone));
                StartActivity(intent);
            };
            emailView.Click += (sender, e) =>
            {
                Intent mIntent = new Intent(Intent.ActionSend);
                mIntent.SetType("text/plain");
                mIntent.PutExtra(Intent.ExtraEmail, new string[] { currentDeveloper.Email });
                mIntent.PutExtra(Intent.ExtraSubject, "Subject");
                mIntent.PutExtra(Intent.ExtraText, "Content");
                // The chooser lets the user pick any app that handles text/plain sends; subject
                // and body are the fixed words Subject and Content.
                StartActivity(Intent.CreateChooser(mIntent, "Send email..."));
            };
            siteView.Click += (sender, e) =>
            {
                Intent browserIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(currentDeveloper.Site));
                StartActivity(browserIntent);
            };

            return view;
        }
    }
}
