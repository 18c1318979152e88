/*
 * Holds one process-wide FlyOutContainer in a static field that any code can read or set.
 */
using Android.App;
using Android.Content;
using RestSharp;
using Belvavia.Core;
using Java.Net;

using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Belvavia.Droid
{
    public static class LeftMenuInit
    {
        public static FlyOutContainer menu;
    }
}
