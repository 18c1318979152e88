// Stand-in for Mono.Android's Android.Views and Android.Widget: views hold their state, and the
// stand-in device draws them as text (see Device.cs). Only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Stub;
using Android.Util;
using Android.Views;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    [Flags]
    public enum GravityFlags
    {
        Bottom = 80,
    }

    public class View : Java.Lang.Object
    {
        internal ViewGroup Parent;
        internal Color? Background;

        public View(Context context, IAttributeSet attrs = null)
        {
            Context = context;
        }

        public Context Context { get; private set; }

        public int Id { get; set; }

        public ViewStates Visibility { get; set; }

        public float ScaleX { get; set; } = 1;

        public float ScaleY { get; set; } = 1;

        /// <summary>
        /// Always 0 here, as no layout pass is run; Android reports the laid-out size.
        /// </summary>
        public int Height
        {
            get { return 0; }
        }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public event EventHandler Click;

        internal bool Clickable
        {
            get { return Click != null; }
        }

        internal void PerformClick()
        {
            Click(this, EventArgs.Empty);
        }

        public void SetBackgroundColor(Color color)
        {
            Background = color;
        }

        public bool Post(Action action)
        {
            Device.Post(action);
            return true;
        }

        public View FindViewById(int id)
        {
            return Device.Find(this, id, false);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        internal virtual IEnumerable<View> Children
        {
            get { return Enumerable.Empty<View>(); }
        }

        /// <summary>
        /// What the screen shows after the view's type and id.
        /// </summary>
        internal virtual string Describe()
        {
            return Background == null ? "" : " bg=" + Background;
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public void AddView(View child)
        {
            // A child that already has a parent is added again here without complaint, where
            // Android throws an IllegalStateException.
            child.Parent = this;
            children.Add(child);
        }

        public void RemoveView(View child)
        {
            // The removed child keeps its Parent in this stub; Android clears it.
            children.Remove(child);
        }

        internal override IEnumerable<View> Children
        {
            get { return children; }
        }

        public class LayoutParams
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            /// <summary>
            /// The sizes are not kept in this stub.
            /// </summary>
            public LayoutParams(int width, int height)
            {
            }
        }
    }

    public class LayoutInflater
    {
        private readonly Context context;

        internal LayoutInflater(Context context)
        {
            this.context = context;
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            View view = Device.Inflate(resource, context);
            if (!attachToRoot)
                return view;
            root.AddView(view);
            return root;
        }
    }
}

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class TextView : View
    {
        public TextView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public string Text { get; set; }

        public Typeface Typeface { get; set; }

        public void SetTextKeepState(string text)
        {
            Text = text;
        }

        public void SetTextKeepState(Java.Lang.ICharSequence text)
        {
            Text = text.ToString();
        }

        /// <summary>
        /// The colour is dropped here, so the drawn text never shows it.
        /// </summary>
        public void SetTextColor(Color color)
        {
        }

        internal override string Describe()
        {
            return " \"" + Text + "\"" + base.Describe();
        }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        private Bitmap picture;

        public ImageView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public enum ScaleType
        {
            CenterCrop,
        }

        public void SetImageBitmap(Bitmap bm)
        {
            picture = bm;
        }

        public void SetImageResource(int resId)
        {
            picture = BitmapFactory.DecodeResource(null, resId);
        }

        /// <summary>
        /// Ignored in this stub; on Android this changes how the picture is fitted to the view.
        /// </summary>
        public void SetScaleType(ScaleType scaleType)
        {
        }

        internal override string Describe()
        {
            string text = picture == null ? "" : " " + picture.Name + " " + picture.Width + "x" + picture.Height;
            return text + (ScaleX != 1 ? " x" + ScaleX : "") + base.Describe();
        }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        internal readonly List<AdapterView> Views = new List<AdapterView>();

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        /// <summary>
        /// The lists showing this adapter build their rows again when next drawn.
        /// </summary>
        public void NotifyDataSetChanged()
        {
            foreach (var view in Views)
                view.Rows = null;
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }
    }

    public abstract class ArrayAdapter<T> : BaseAdapter<T>
    {
        private readonly IList<T> objects;

        /// <summary>
        /// GetView is left to subclasses here, and textViewResourceId is ignored; Android's
        /// ArrayAdapter builds each row from that resource by itself.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            this.objects = objects;
        }

        public override int Count
        {
            get { return objects.Count; }
        }

        public override T this[int position]
        {
            get { return objects[position]; }
        }

        public new T GetItem(int position)
        {
            return objects[position];
        }

        public override long GetItemId(int position)
        {
            return position;
        }
    }

    public class AdapterView : ViewGroup
    {
        private BaseAdapter adapter;
        internal List<View> Rows;

        public AdapterView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public BaseAdapter Adapter
        {
            get { return adapter; }
            set
            {
                adapter = value;
                // A null adapter throws here, whereas Android's list views accept null to clear
                // the list.
                value.Views.Add(this);
                Rows = null;
            }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        /// <summary>
        /// Rows are built with the adapter when the list is drawn, and again after
        /// NotifyDataSetChanged.
        /// </summary>
        internal List<View> BuildRows()
        {
            if (Rows == null && adapter != null)
            {
                Rows = new List<View>();
                for (int i = 0; i < adapter.Count; i++)
                {
                    View row = adapter.GetView(i, null, this);
                    row.Parent = this;
                    Rows.Add(row);
                }
            }
            return Rows ?? new List<View>();
        }

        internal override IEnumerable<View> Children
        {
            get { return Rows ?? new List<View>(); }
        }

        internal void PerformItemClick(int position)
        {
            View row = BuildRows()[position];
            if (row.Clickable)
                row.PerformClick();
            else if (ItemClick != null)
                ItemClick(this, new ItemClickEventArgs(position));
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; private set; }
        }
    }

    public class AbsListView : AdapterView
    {
        public AbsListView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class Gallery : AdapterView
    {
        public Gallery(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public enum ToastLength
    {
        Short,
        Long,
    }

    public class Toast : Java.Lang.Object
    {
        public Toast(Context context)
        {
        }

        public ToastLength Duration { get; set; }

        public View View { get; set; }

        /// <summary>
        /// The position is ignored in this stub.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset)
        {
        }

        public void Show()
        {
            Device.ShowToast(View, Duration == ToastLength.Long ? 3.5 : 2);
        }
    }
}
