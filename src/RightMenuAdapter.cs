/*
 * Adapts a list of rightmenu entries for a list view: the list asks for Count and then calls
 * GetView for each row, which reuses a recycled row when one is passed and inflates
 * RightListTemplate otherwise.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace VeldaRia
{
    /// <summary>
    /// The side menu's rows: each shows its text in mymenu and its icon in Image.
    /// </summary>
    public class RightMenuAdapter : BaseAdapter<RightMenuAdapter.rightmenu>
    {
        public class rightmenu
        {
            public int menuint { get; set; }
            public int icon { get; set; }
            public string menu { get; set; }
        }

        private readonly Activity context;
        private readonly List<rightmenu> items;

        public RightMenuAdapter(Activity context, List<rightmenu> items)
        {
            this.context = context;
            this.items = items;
        }

        public override rightmenu this[int position] => items[position];

        public override int Count => items.Count;

        /// <summary>
        /// The row id is just the position, so an id no longer points to the same entry once the
        /// list changes.
        /// </summary>
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Text and icon are both set on every call, so a reused row never keeps the previous
            // item's text or icon.
            View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.RightListTemplate, null);
            view.FindViewById<TextView>(Resource.Id.mymenu).Text = items[position].menu;
            view.FindViewById<ImageView>(Resource.Id.Image).SetImageResource(items[position].icon);
            return view;
        }
    }
}
