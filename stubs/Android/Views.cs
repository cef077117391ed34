// Stands in for Android (Mono.Android and the support library): views, widgets, adapters and the drawer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Support.V4.Widget;
using Android.Views;
using AndroidHost;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class View
    {
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public object Tag { get; set; }
        public object WindowToken => null;
        public event EventHandler Click;

        /// <summary>
        /// Throws when no view in this subtree has the id, unlike Android, which returns null.
        /// </summary>
        public T FindViewById<T>(int id) where T : View =>
            (T)(Find(id) ?? throw new InvalidOperationException("view " + Host.Current.NameOf("Id", id) + " is not in the layout"));

        internal virtual void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
        internal View Find(int id) => All().FirstOrDefault(v => v.Id == id);
        internal virtual IEnumerable<View> All() { yield return this; }
        internal IEnumerable<string> Texts() => All().OfType<Widget.TextView>().Select(t => t.Text);
        internal virtual string Describe() => Visibility == ViewStates.Visible ? "" : " " + Visibility.ToString().ToLowerInvariant();
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();
        internal override IEnumerable<View> All() => base.All().Concat(Children.SelectMany(c => c.All()));
    }

    public class LayoutInflater
    {
        public LayoutInflater(Context context) { }
        /// <summary>
        /// Ignores root, unlike Android, which attaches the inflated view to a non-null root and
        /// returns the root.
        /// </summary>
        public View Inflate(int resource, ViewGroup root) => Host.Current.Inflate(resource);
    }

    public interface IMenu { }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    internal class Menu : IMenu
    {
        internal readonly List<int> Items = new List<int>();
    }

    internal class MenuItem : IMenuItem
    {
        public MenuItem(int id) { ItemId = id; }
        public int ItemId { get; }
    }

    public class MenuInflater
    {
        public void Inflate(int menuRes, IMenu menu) => Host.Current.InflateMenu(menuRes, (Menu)menu);
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    public class InputMethodManager
    {
        /// <summary>
        /// Always false and hides nothing.
        /// </summary>
        public bool HideSoftInputFromWindow(object windowToken, HideSoftInputFlags flags) => false;
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        public string Text { get => text; set => text = value ?? ""; }
        internal override string Describe() => " \"" + Text + "\"" + base.Describe();
    }

    public class EditText : TextView { }

    public class Button : TextView { }

    public class CheckBox : Button
    {
        public bool Checked { get; set; }

        internal override void PerformClick()
        {
            Checked = !Checked;
            base.PerformClick();
        }

        internal override string Describe() => base.Describe() + (Checked ? " checked" : " unchecked");
    }

    public class ImageView : View
    {
        public void SetImageResource(int resId) => Host.Current.ResourceFile("drawable", Host.Current.NameOf("Drawable", resId));
    }

    public class ProgressBar : View
    {
        public int Max { get; set; }
        public int Progress { get; set; }
        internal override string Describe() => (Max > 0 ? " " + Progress + "/" + Max : "") + base.Describe();
    }

    public class AdapterView : ViewGroup
    {
        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }

    public class ListView : AdapterView
    {
        public BaseAdapter Adapter { get; set; }
        public event EventHandler<ItemClickEventArgs> ItemClick;

        internal void PerformItemClick(int position)
        {
            if (Adapter == null || position < 0 || position >= Adapter.Count) throw new ArgumentOutOfRangeException(nameof(position), "no row " + position);
            ItemClick?.Invoke(this, new ItemClickEventArgs(position));
        }

        internal override string Describe() => base.Describe() + string.Concat(Enumerable.Range(0, Adapter?.Count ?? 0)
            .Select(i => System.Environment.NewLine + "    [" + i + "] " + string.Join(" | ", Adapter.GetView(i, null, this).Texts())));
    }

    public abstract class BaseAdapter
    {
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        /// <summary>
        /// Does nothing, unlike Android, which notifies observers; ListView.Describe asks the
        /// adapter for rows afresh each time instead.
        /// </summary>
        public void NotifyDataSetChanged() { }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public class ArrayAdapter
    {
        /// <summary>
        /// Ignores all its arguments, so the items are never shown.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, IList objects) { }
        public void NotifyDataSetChanged() { }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, objects.ToList()) { }
    }

    public enum ToastLength { Short, Long }

    public class Toast
    {
        string text;
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };
        /// <summary>
        /// Prints a line through the host instead of showing anything; the duration is dropped in
        /// MakeText.
        /// </summary>
        public void Show() => Host.Current.Print("toast: " + text);
    }
}

namespace Android.Webkit
{
    public class WebViewClient { }

    public class WebView : View
    {
        public void SetWebViewClient(WebViewClient client) { }
        /// <summary>
        /// Prints the URL through the host; nothing is loaded and the client set above is ignored.
        /// </summary>
        public void LoadUrl(string url) => Host.Current.Print("webview: " + url);
    }
}

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public interface IDrawerListener
        {
            void OnDrawerOpened(View drawerView);
            void OnDrawerClosed(View drawerView);
        }

        readonly HashSet<View> open = new HashSet<View>();
        IDrawerListener listener;

        public void SetDrawerListener(IDrawerListener listener) => this.listener = listener;
        public bool IsDrawerOpen(View drawerView) => open.Contains(drawerView);

        public void OpenDrawer(View drawerView)
        {
            if (open.Add(drawerView)) listener?.OnDrawerOpened(drawerView);
        }

        public void CloseDrawer(View drawerView)
        {
            if (open.Remove(drawerView)) listener?.OnDrawerClosed(drawerView);
        }

        internal override string Describe() => (open.Count > 0 ? " drawer open" : " drawer closed") + base.Describe();
    }
}

namespace Android.Support.V4.App
{
    public class ActionBarDrawerToggle : DrawerLayout.IDrawerListener
    {
        const int HomeId = 16908332;

        public ActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, int drawerImageRes, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            Host.Current.ResourceFile("drawable", Host.Current.NameOf("Drawable", drawerImageRes));
        }

        public virtual void OnDrawerOpened(View drawerView) { }
        public virtual void OnDrawerClosed(View drawerView) { }
        public virtual void OnDrawerSlide(View drawerView, float slideOffset) { }
        public void SyncState() { }
        public void OnConfigurationChanged(Configuration newConfig) { }
        /// <summary>
        /// Returns true for the home item but does not open or close the drawer, unlike the support
        /// library's toggle.
        /// </summary>
        public bool OnOptionsItemSelected(IMenuItem item) => item.ItemId == HomeId;
    }
}
