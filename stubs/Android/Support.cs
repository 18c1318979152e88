// Stand-in for the Android Support v4 library (Android.Support.V4.App, Android.Support.V4.View):
// fragments, their transactions and the pager, run as the stand-in device runs them.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Stub;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object
    {
        private FragmentManager childFragmentManager;
        internal View View;

        public FragmentActivity Activity { get; internal set; }

        public FragmentManager ChildFragmentManager
        {
            // Its transactions look up container ids across the whole activity in this stub,
            // whereas Android searches only the parent fragment's view.
            get { return childFragmentManager ?? (childFragmentManager = new FragmentManager(Activity)); }
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public void StartActivity(Intent intent)
        {
            Activity.StartActivity(intent);
        }

        /// <summary>
        /// Builds the fragment's view into the container, as a transaction or a pager does.
        /// </summary>
        internal void Show(FragmentActivity host, ViewGroup container)
        {
            Activity = host;
            // Only OnCreateView and OnResume are called here; the other lifecycle steps that
            // Android runs, such as OnCreate and OnStart, are skipped.
            View = OnCreateView(host.LayoutInflater, container, null);
            if (View != null)
                container.AddView(View);
            if (host.Resumed)
                OnResume();
        }
    }

    public class FragmentActivity : Android.App.Activity
    {
        private FragmentManager supportFragmentManager;

        public FragmentManager SupportFragmentManager
        {
            get { return supportFragmentManager ?? (supportFragmentManager = new FragmentManager(this)); }
        }

        protected override void OnResume()
        {
            base.OnResume();
            foreach (var fragment in SupportFragmentManager.Added.Values.ToList())
                fragment.OnResume();
        }

        /// <summary>
        /// The fragments' views go with the activity.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            foreach (var fragment in SupportFragmentManager.Added.Values.ToList())
                fragment.OnDestroyView();
        }
    }

    public class FragmentManager
    {
        internal readonly FragmentActivity Host;
        internal readonly Dictionary<int, Fragment> Added = new Dictionary<int, Fragment>();

        internal FragmentManager(FragmentActivity host)
        {
            Host = host;
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(this);
        }
    }

    public class FragmentTransaction
    {
        private readonly FragmentManager manager;
        private int containerViewId;
        private Fragment fragment;

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            this.containerViewId = containerViewId;
            this.fragment = fragment;
            return this;
        }

        /// <summary>
        /// The change is made on a later turn of the UI loop, as on Android.
        /// </summary>
        public int Commit()
        {
            Device.Post(() =>
            {
                var container = (ViewGroup)manager.Host.FindViewById(containerViewId);
                Fragment old;
                if (manager.Added.TryGetValue(containerViewId, out old) && old.View != null)
                {
                    container.RemoveView(old.View);
                    old.OnDestroyView();
                }
                manager.Added[containerViewId] = fragment;
                fragment.Show(manager.Host, container);
            });
            // Returns 0 in this stub; Android gives a negative number when the transaction is not
            // added to the back stack.
            return 0;
        }
    }

    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        internal readonly FragmentManager Manager;

        public FragmentPagerAdapter(FragmentManager fm)
        {
            Manager = fm;
        }

        public abstract Fragment GetItem(int position);
    }
}

namespace Android.Support.V4.View
{
    using View = Android.Views.View;

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return null;
        }
    }

    public class ViewPager : ViewGroup
    {
        private PagerAdapter adapter;
        private View page;
        private int shown = -1;

        public ViewPager(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public int CurrentItem { get; private set; }

        public PagerAdapter Adapter
        {
            get { return adapter; }
            set
            {
                adapter = value;
                Device.Post(Populate);
            }
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            CurrentItem = item;
            Device.Post(Populate);
        }

        /// <summary>
        /// Builds the current page's fragment view in place of the one shown.
        /// </summary>
        private void Populate()
        {
            var fragments = adapter as Android.Support.V4.App.FragmentPagerAdapter;
            if (fragments == null || shown == CurrentItem || CurrentItem >= adapter.Count)
                return;
            if (page != null)
                RemoveView(page);
            // Only the current page is built in this stub; Android also keeps the neighbouring
            // pages alive, one on each side by default.
            var fragment = fragments.GetItem(CurrentItem);
            fragment.Show(fragments.Manager.Host, this);
            page = fragment.View;
            shown = CurrentItem;
        }
    }

    /// <summary>
    /// Shows the titles of its pager's pages, the current one in brackets.
    /// </summary>
    public class PagerTabStrip : ViewGroup
    {
        public PagerTabStrip(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        internal override string Describe()
        {
            var pager = (ViewPager)Parent;
            if (pager.Adapter == null)
                return "";
            return string.Concat(Enumerable.Range(0, pager.Adapter.Count).Select(i =>
            {
                string title = pager.Adapter.GetPageTitleFormatted(i).ToString();
                return i == pager.CurrentItem ? " [" + title + "]" : " " + title;
            }));
        }
    }
}
