/*
 * Holds the static right-drawer entry list that both screens fill by calling menus and then read
 * in OnCreate.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace VeldaRia
{
    public class variables:Activity
    {

        public static List<RightMenuAdapter.rightmenu> _varVarRightmenus=new List<RightMenuAdapter.rightmenu>();
        public static List<RightMenuAdapter.rightmenu> VarRightmenus
        {
            get
            {
                return _varVarRightmenus;
            }
            set
            {
                _varVarRightmenus = value;
            }
        }


        /// <summary>
        /// Clears the list, then adds five entries, each a string resource id with the same icon.
        /// The add order is the position order the drawers' click handlers switch on. Clearing
        /// first keeps repeated calls from duplicating entries.
        /// </summary>
        public static void menus()
        {
            VarRightmenus.Clear();
            VarRightmenus.Add(new RightMenuAdapter.rightmenu { menuint = Resource.String.kharidmoshtari ,icon=Resource.Drawable.h});
            VarRightmenus.Add(new RightMenuAdapter.rightmenu { menuint = Resource.String.sabtenammoshtari,icon=Resource.Drawable.h});
            VarRightmenus.Add(new RightMenuAdapter.rightmenu { menuint = Resource.String.faalkardankart,icon=Resource.Drawable.h});
            VarRightmenus.Add(new RightMenuAdapter.rightmenu { menuint = Resource.String.logout,icon=Resource.Drawable.h});
            VarRightmenus.Add(new RightMenuAdapter.rightmenu { menuint = Resource.String.exit,icon=Resource.Drawable.h});
        }



    }
}
