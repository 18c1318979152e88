using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Belvavia.Droid;

namespace Belvavia.Core
{
    /// <summary>
    /// Side-menu frame of layout Main: its FlyOutMenu child is shown while the menu is open.
    /// </summary>
    public class FlyOutContainer : FrameLayout
    {
        public bool opened;

        /// <summary>
        /// Raised when AnimatedOpened has closed the menu.
        /// </summary>
        public event EventHandler ClEvent;

        public FlyOutContainer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool Opened
        {
            get { return opened; }
            set
            {
                opened = value;
                FindViewById(Resource.Id.FlyOutMenu).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// The same change as Opened, made on a later turn of the UI loop.
        /// </summary>
        public bool AnimatedOpened
        {
            get { return opened; }
            set
            {
                Post(() =>
                {
                    Opened = value;
                    if (!value && ClEvent != null)
                        ClEvent(this, EventArgs.Empty);
                });
            }
        }
    }
}
