using Android.Graphics;

namespace Belvavia.Droid
{
    /// <summary>
    /// The app's typeface. CoreSans can't be shipped, so the system's medium sans-serif stands in.
    /// </summary>
    public static class Types
    {
        private static Typeface coreSansE55Medium;

        public static void InitTypes()
        {
            if (coreSansE55Medium == null)
                coreSansE55Medium = Typeface.Create("sans-serif-medium", TypefaceStyle.Normal);
        }

        public static Typeface GetCoreSansE55Medium()
        {
            return coreSansE55Medium;
        }
    }
}
