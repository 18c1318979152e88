// Stand-in for Xamarin.Insights (an analytics service): nothing that the app can see.
using System.Collections.Generic;
using Android.Content;

namespace Xamarin
{
    public static class Insights
    {
        public static void Initialize(string apiKey, Context appContext)
        {
        }

        public static void Identify(string uid, IDictionary<string, string> table)
        {
        }
    }
}
