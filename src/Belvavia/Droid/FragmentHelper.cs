/*
 * Holds one shared instance of each screen fragment in static fields. The fields stay null until
 * CreateFragments runs, so it must run before any of them is read, and each later call replaces
 * all six with new instances.
 */
using Android.Support.V4.App;

namespace Belvavia.Droid
{
    /// <summary>
    /// The screens the side menu switches between.
    /// </summary>
    public static class FragmentHelper
    {
        public static Fragment MembersFragment;
        public static Fragment MapFragment;
        public static Fragment ActionsFragment;
        public static Fragment AboutDevelopers;
        public static Fragment AboutBelvavia;
        public static Fragment Quest;

        public static void CreateFragments()
        {
            MembersFragment = new MembersFragment();
            MapFragment = new MapViewFragment();
            ActionsFragment = new ActionsFragment();
            AboutDevelopers = new About();
            AboutBelvavia = new AboutBelvavia();
            Quest = new Quest();
        }
    }
}
