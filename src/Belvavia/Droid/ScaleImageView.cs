using Android.Content;
using Android.Util;
using Android.Widget;

namespace Belvavia.Droid
{
    /// <summary>
    /// Zoomable picture, the map's view: a tap toggles between the fitted size and twice that.
    /// </summary>
    public class ScaleImageView : ImageView
    {
        public ScaleImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Id = Resource.Id.map;
            Click += (sender, e) =>
            {
                ScaleX = ScaleY = ScaleX == 1 ? 2 : 1;
            };
        }
    }
}
