/*
 * Drives a card-activation screen. On creation it checks network connectivity once, builds a
 * right-hand navigation drawer from the shared variables menu list, and loads the most recently
 * added customer from the web service into read-only text views. The scan button fills the
 * card-number field from a barcode. The activate button sends that number, with the loaded
 * customer's id, first name and mobile, to the service. Each network operation shows a
 * non-cancelable loading dialog, stored in the shared dialog field, and dismisses it when done.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using VeldaRia.webservice;
using DataAccess;
using Environment = System.Environment;
using ZXing.Mobile;

namespace VeldaRia
{
  [Activity(Label = "فعالسازی کارت", Icon = "@drawable/icon", Theme = "@style/CustomActionBarTheme")]

  public class activecard : Activity
  {

    private Android.Support.V4.Widget.DrawerLayout mDrawerLayout;
    private Android.Support.V4.App.ActionBarDrawerToggle mDrawerToggle;

    private ListView mRightDrawer;
    private ArrayAdapter mRightAdapter;
    List<RightMenuAdapter.rightmenu> mRightItems = new List<RightMenuAdapter.rightmenu>();
    protected merchant newmerchant = new merchant();

    /// <summary>
    /// Holds the loading dialog created last. filldata and both click handlers overwrite it, and
    /// each one dismisses whatever is stored here when its work ends.
    /// </summary>
    Android.App.Dialog dialog;

    /// <summary>
    /// Set once in OnCreate and never refreshed, so the click handlers act on the connectivity seen
    /// at creation, not at the moment of the tap.
    /// </summary>
    public bool isOnline;
    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);


      SetContentView(Resource.Layout.activecard);



      ConnectivityManager cm = (ConnectivityManager)GetSystemService(Activity.ConnectivityService);

      NetworkInfo activeNetwork = cm.ActiveNetworkInfo;
      isOnline = (activeNetwork != null) && activeNetwork.IsConnected;

      // Selects SQLite's serialized threading mode, in which one connection may be used from
      // several threads. The repository reads below run on pool threads inside Task.Run.
      SQLite.SQLite3.Config(SQLite.SQLite3.ConfigOption.Serialized);


      mDrawerLayout = FindViewById<Android.Support.V4.Widget.DrawerLayout>(Resource.Id.myDrawer);
      mRightDrawer = FindViewById<ListView>(Resource.Id.rightListView);
      // Tag 1 marks this as the right drawer. MyActionBarDrawerToggle forwards open, close and
      // slide events to its base only for Tag 0, so this drawer never animates the toggle icon or
      // resets the title.
      mRightDrawer.Tag = 1;



      // Rebuilds the shared static list, so its five entries come in the order that
      // mRightDrawer_ItemClick maps by position.
      variables.menus();
      foreach (var rightmenu in variables.VarRightmenus)
      {
        // Each shared entry stores only a string resource id. It is turned into display text here
        // using this activity's resources.
        string text = Resources.GetString(rightmenu.menuint);
        mRightItems.Add(new RightMenuAdapter.rightmenu { menu = text, icon = rightmenu.icon });

      }



      // ActionBarDrawerToggle provides convenient helpers for tying together the
      // prescribed interactions between a top-level sliding drawer and the action bar.
      mDrawerToggle = new MyActionBarDrawerToggle(
          this,                                  /* host Activity */
          mDrawerLayout,                         /* DrawerLayout object */
          Resource.Drawable.ic_drawer,     /* nav drawer image to replace 'Up' caret */
          Resource.String.drawer_open,  /* "open drawer" description for accessibility */
          Resource.String.drawer_open                   /* "close drawer" description for accessibility */
       );


      mRightAdapter = new ArrayAdapter(this, Resource.Layout.RightListTemplate, mRightItems);

      mRightDrawer.Adapter = new RightMenuAdapter(this, mRightItems);



      mDrawerLayout.SetDrawerListener(mDrawerToggle);


      ActionBar.SetDisplayHomeAsUpEnabled(true);
      ActionBar.SetHomeButtonEnabled(true);
      ActionBar.SetDisplayShowTitleEnabled(true);

      // Setup click events

      mRightDrawer.ItemClick += mRightDrawer_ItemClick;

      mRightAdapter.NotifyDataSetChanged();

      // Registers the Application context with the scanner library before a MobileBarcodeScanner
      // is created in the scan handler.
      MobileBarcodeScanner.Initialize(Application);

      // filldata is async void. OnCreate carries on and wires the buttons after filldata's first
      // await, and the customer fields fill in later.
      filldata();



      var txtFirstNameac = FindViewById<TextView>(Resource.Id.txtFirstNameac);
      var txtLastnameac = FindViewById<TextView>(Resource.Id.txtLastnameac);
      var txtUsernameac = FindViewById<TextView>(Resource.Id.txtUsernameac);
      var txtIdac = FindViewById<TextView>(Resource.Id.txtIdac);
      var txtFarsiDateEnteredac = FindViewById<TextView>(Resource.Id.txtFarsiDateEnteredac);
      var txtMobileac = FindViewById<TextView>(Resource.Id.txtMobileac);



      var txtCardNumac = FindViewById<EditText>(Resource.Id.txtCardNumac);

      var ClickBarcodeac = FindViewById<Button>(Resource.Id.btnReadBarcodeac);
      var Clickactivecard = FindViewById<Button>(Resource.Id.btnActive);

      ClickBarcodeac.Click += async delegate
      {

        if (isOnline)
        {
          Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);

          Android.Views.View view = LayoutInflater.Inflate(Resource.Layout.LoadingDialog, null);

          builder.SetView(view);

          builder.SetCancelable(false);
          dialog = builder.Create();

          dialog.Show();
          try
          {

            var scanner = new MobileBarcodeScanner();

            // Awaits the scanner UI. Any exception from the scan, or from reading result.Text, is
            // swallowed by the empty catch, and the dialog is still dismissed below.
            var result = await scanner.Scan();
            txtCardNumac.Text = result.Text;
            int count = txtCardNumac.Text.Length;
            string zero = "";

            // Left-pads the text with zeros to 16 characters. For example, a 4-character code 1234
            // gets 16 − 4 = 12 zeros and becomes 0000000000001234. Text of 16 or more characters
            // makes the loop run zero times and stays unchanged.
            for (int i = 0; i < (16 - count); i++)
            {
              zero = "0" + zero;
            }
            txtCardNumac.Text = zero + txtCardNumac.Text;

          }
          catch
          {
          }


          if (dialog != null && dialog.IsShowing)
          {
            dialog.Dismiss();
          }
        }
        else
        {
          Toast.MakeText(this, "دسترسی به اینترنت وجود ندارد", ToastLength.Short).Show();
        }

      };




      Clickactivecard.Click += async delegate
      {

        if (isOnline)
        {


          
          Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);

          Android.Views.View view = LayoutInflater.Inflate(Resource.Layout.LoadingDialog, null);

          builder.SetView(view);

          builder.SetCancelable(false);
          dialog = builder.Create();

          dialog.Show();


          try
          {

            WebService s = new WebService();
            activecardent ac = new activecardent();


            // Pads again because the field may have been typed by hand rather than scanned. The
            // same 16-character rule as the scan handler applies, and the padded value is written
            // back to the field.
            int count = txtCardNumac.Text.Length;
            string zero = "";

            for (int i = 0; i < (16 - count); i++)
            {
              zero = "0" + zero;
            }
            txtCardNumac.Text = zero + txtCardNumac.Text;

            await Task.Run(() =>
           {
             // Sends the customer fields that filldata loaded, together with the fc value of the
             // stored merchant record with id 1.
             ac = s.activecard(txtIdac.Text, txtCardNumac.Text, txtFirstNameac.Text,txtMobileac.Text,merchantRepository.Getmerchant(1).fc);

           }
            );

            // lblerr is shown whether or not activation succeeded. The service's message is the
            // only result the user sees.
            Toast.MakeText(this, ac.lblerr, ToastLength.Short).Show();

          }
          catch
          {
            Toast.MakeText(this, "خطا", ToastLength.Short).Show();
          }

          if (dialog != null && dialog.IsShowing)
          {
            dialog.Dismiss();
          }
        }
        else
        {
          Toast.MakeText(this, "دسترسی به اینترنت وجود ندارد", ToastLength.Short).Show();
        }
      };



    }


    /// <summary>
    /// Precondition: a view must have focus, because the window token comes from CurrentFocus.
    /// </summary>
    protected void HideSoftKeyboard()
    {
      InputMethodManager inputManager = (InputMethodManager)GetSystemService(Activity.InputMethodService);
      inputManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.None);
    }


    /// <summary>
    /// Fetches the newest customer for the stored merchant (record id 1) on a pool thread. Back on
    /// the UI thread it copies six fields into the views. On any exception only a generic error
    /// toast appears, and the fields keep their previous text.
    /// </summary>
    private async void filldata()
    {
      if (isOnline)
      {
        Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
        Android.Views.View view = LayoutInflater.Inflate(Resource.Layout.LoadingDialog, null);

        builder.SetView(view);

        builder.SetCancelable(false);
        dialog = builder.Create();

        dialog.Show();



        try
        {
          lastuseradded lua = new lastuseradded();
          WebService s = new WebService();

          await Task.Run(() =>
          { lua = s.getlatestcus(merchantRepository.Getmerchant(1).lblMerchantid,merchantRepository.Getmerchant(1).fc); }
          );


          var txtFirstNameac = FindViewById<TextView>(Resource.Id.txtFirstNameac);
          var txtLastnameac = FindViewById<TextView>(Resource.Id.txtLastnameac);
          var txtUsernameac = FindViewById<TextView>(Resource.Id.txtUsernameac);
          var txtIdac = FindViewById<TextView>(Resource.Id.txtIdac);
          var txtFarsiDateEnteredac = FindViewById<TextView>(Resource.Id.txtFarsiDateEnteredac);
          var txtMobileac = FindViewById<TextView>(Resource.Id.txtMobileac);


          txtFirstNameac.Text = lua.FirstName;
          txtLastnameac.Text =lua.LastName;
          txtUsernameac.Text = lua.UserName;
          txtIdac.Text = lua.Id;
          txtFarsiDateEnteredac.Text = lua.FarsiDateEntered;
          txtMobileac.Text = lua.Mobile;
        }
        catch
        {
          Toast.MakeText(this, "خطا", ToastLength.Short).Show();
        }

        if (dialog != null && dialog.IsShowing)
        {
          dialog.Dismiss();
        }

      }
      else
      {
        Toast.MakeText(this, "دسترسی به اینترنت وجود ندارد", ToastLength.Short).Show();
      }
    }

    /// <summary>
    /// Empty handler for the alert's negative button. An AlertDialog dismisses itself when one of
    /// its buttons is pressed, so nothing else is required here.
    /// </summary>
    private void CancelClicked(object sender, DialogClickEventArgs e)
    {


    }




    /// <summary>
    /// Positions match the add order in variables.menus. Case 2 opens a fresh instance of this same
    /// screen.
    /// </summary>
    private void mRightDrawer_ItemClick(object sender, ListView.ItemClickEventArgs e)
    {

      switch (e.Position)
      {
        case 0:
          StartActivity(typeof(dashboard));
          break;

        case 1:
          StartActivity(typeof(addcustomer));
          break;

        case 2:
          StartActivity(typeof(activecard));
          break;
        case 3:
          // Saves merchant record id 1 with every passed field set to null, then shows the login
          // screen.
          merchantUpdate(null, null, null, null, null, null, null);
          StartActivity(typeof(login));
          break;
        case 4:
          closeApplication();
          break;



        default:
          break;
      }
    }



    /// <summary>
    /// Always writes the record with Id 1, the same id every Getmerchant call in this class reads.
    /// Fields not assigned here, such as fc, keep whatever the newmerchant instance already holds.
    /// </summary>
    private void merchantUpdate(string lblMerchantid, string lblMerchantName, string lblPoint, string lblRial, string lblerr, string user, string pass)
    {
      newmerchant.Id = 1;
      newmerchant.lblMerchantid = lblMerchantid;
      newmerchant.lblMerchantName = lblMerchantName;
      newmerchant.lblPoint = lblPoint;
      newmerchant.lblRial = lblRial;
      newmerchant.lblerr = lblerr;
      newmerchant.user = user;
      newmerchant.pass = pass;
      merchantRepository.Savemerchant(newmerchant);
    }

    public void closeApplication()
    {


      // Finishes this activity and every activity below it in the task that shares its affinity.
      this.FinishAffinity();

    }


    // Supporting methods
    protected override void OnPostCreate(Bundle savedInstanceState)
    {
      base.OnPostCreate(savedInstanceState);
      // Aligns the toggle's indicator with the drawer's current open or closed state once creation
      // and any state restore are complete.
      mDrawerToggle.SyncState();
    }

    public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
    {


      base.OnConfigurationChanged(newConfig);
      // Lets the toggle reload its resources after a configuration change.
      mDrawerToggle.OnConfigurationChanged(newConfig);
    }

    public override bool OnCreateOptionsMenu(IMenu menu)
    {

      MenuInflater.Inflate(Resource.Menu.action_bar, menu);

      return base.OnCreateOptionsMenu(menu);
    }


    /// <summary>
    /// The toggle gets the first chance at the item, which covers the home button. If the toggle
    /// consumes it, the right drawer is closed when open. The downloads action item opens or closes
    /// the right drawer. Any exception shows the generic problem alert and reports the item as
    /// unhandled by returning false.
    /// </summary>
    public override bool OnOptionsItemSelected(IMenuItem item)
    {


      try
      {
        if (mDrawerToggle.OnOptionsItemSelected(item))
        {
          if (mDrawerLayout.IsDrawerOpen(mRightDrawer))
          {

            mDrawerLayout.CloseDrawer(mRightDrawer);


          }

          return true;
        }


        int id = item.ItemId;
        switch (id)
        {
          case Resource.Id.downloads:
            if (mDrawerLayout.IsDrawerOpen(mRightDrawer))
              mDrawerLayout.CloseDrawer(mRightDrawer);
            else
              mDrawerLayout.OpenDrawer(mRightDrawer);
            return true;
        }
      }

      catch (Exception)
      {

        newalert();
        return false;
      }
      return base.OnOptionsItemSelected(item);
    }



    /// <summary>
    /// Shows the problem string in the InfoDetailDialog layout with a single negative button, whose
    /// handler does nothing beyond the dialog's own dismissal.
    /// </summary>
    private void newalert()
    {
      Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
      Android.Views.View view = LayoutInflater.Inflate(Resource.Layout.InfoDetailDialog, null);

      TextView txterr = view.FindViewById<TextView>(Resource.Id.InfoDetail);

      txterr.Text = Resources.GetString(Resource.String.problem);

      builder.SetView(view);
      builder.SetNegativeButton(Resource.String.btnNotok, CancelClicked);
      builder.Show();


    }



  }


  /// <summary>
  /// Forwards drawer events to the base toggle only when the drawer view's Tag unboxes to 0.
  /// Drawers tagged otherwise, like the right drawer tagged 1, leave the indicator and title
  /// untouched.
  /// </summary>
  public class MyActionBarDrawerToggle : Android.Support.V4.App.ActionBarDrawerToggle
  {
    private readonly Activity mActivity;


    public MyActionBarDrawerToggle(Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, int imageResource, int openDrawerDesc, int closeDrawerDesc)
        : base(activity, drawerLayout, imageResource, openDrawerDesc, closeDrawerDesc)
    {
      mActivity = activity;
    }

    public override void OnDrawerOpened(View drawerView)
    {
      if ((int)drawerView.Tag == 0)
      {
        base.OnDrawerOpened(drawerView);
      }
    }

    public override void OnDrawerClosed(View drawerView)
    {
      if ((int)drawerView.Tag == 0)
      {
        base.OnDrawerClosed(drawerView);

        // Resets the action bar title to a fixed label each time a Tag 0 drawer closes.
        mActivity.ActionBar.Title = "باشگاه نمونه";

      }
    }

    public override void OnDrawerSlide(View drawerView, float slideOffset)
    {
      // Only change the DrawerListener behavior for the left Drawer
      if ((int)drawerView.Tag == 0)
        base.OnDrawerSlide(drawerView, slideOffset);
    }
  }






}
