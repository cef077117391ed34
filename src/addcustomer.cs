/*
 * Drives the new-customer form. It checks connectivity once at creation, builds the same
 * right-hand drawer as the card-activation screen, and posts the form fields with the stored
 * merchant's id and fc to the web service. A checkbox copies the mobile number into the username
 * and both password fields. On an empty lblerr the screen moves to card activation; any other
 * lblerr is shown as a toast. A non-cancelable loading dialog, held in the dialog field, covers
 * the call and is dismissed afterwards.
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
using ZXing.Mobile;
using VeldaRia.webservice;
using DataAccess;
using Environment = System.Environment;

namespace VeldaRia
{
  [Activity(Label = "مشتری جدید", Icon = "@drawable/icon", Theme = "@style/CustomActionBarTheme")]

  public class addcustomer : Activity
  {

    private Android.Support.V4.Widget.DrawerLayout mDrawerLayout;
    private Android.Support.V4.App.ActionBarDrawerToggle mDrawerToggle;

    private ListView mRightDrawer;
    private ArrayAdapter mRightAdapter;
    List<RightMenuAdapter.rightmenu> mRightItems = new List<RightMenuAdapter.rightmenu>();
    protected merchant newmerchant = new merchant();

    Android.App.Dialog dialog;

    public bool isOnline;
    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);


      SetContentView(Resource.Layout.addcustomer);



      ConnectivityManager cm = (ConnectivityManager)GetSystemService(Activity.ConnectivityService);

      NetworkInfo activeNetwork = cm.ActiveNetworkInfo;
      // Read once. Taps made after a connection change still act on this value.
      isOnline = (activeNetwork != null) && activeNetwork.IsConnected;

      SQLite.SQLite3.Config(SQLite.SQLite3.ConfigOption.Serialized);


      mDrawerLayout = FindViewById<Android.Support.V4.Widget.DrawerLayout>(Resource.Id.myDrawer);
      mRightDrawer = FindViewById<ListView>(Resource.Id.rightListView);
      // Tag 1 keeps MyActionBarDrawerToggle from reacting to this drawer, because it only forwards
      // events for Tag 0.
      mRightDrawer.Tag = 1;



      // Refills the shared list so positions 0 to 4 line up with the switch in
      // mRightDrawer_ItemClick.
      variables.menus();
      foreach (var rightmenu in variables.VarRightmenus)
      {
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

      MobileBarcodeScanner.Initialize(Application);



      var txtFirstName = FindViewById<EditText>(Resource.Id.txtFirstName);
      var txtLastname = FindViewById<EditText>(Resource.Id.txtLastname);
      var txtUsername = FindViewById<EditText>(Resource.Id.txtUsername);
      var txtPassword = FindViewById<EditText>(Resource.Id.txtPassword);
      var txtRetypepassword = FindViewById<EditText>(Resource.Id.txtRetypepassword);
      var txtNationalcode = FindViewById<EditText>(Resource.Id.txtNationalcode);
      var txtPostaladdress = FindViewById<EditText>(Resource.Id.txtPostaladdress);
      var txtTel = FindViewById<EditText>(Resource.Id.txtTel);
      var txtMobile = FindViewById<EditText>(Resource.Id.txtMobile);
      var txtrepresenter = FindViewById<EditText>(Resource.Id.txtrepresenter);
      CheckBox chbfill = FindViewById<CheckBox>(Resource.Id.chbfill);

      // Checking copies the current mobile text once; later edits to the mobile field are not
      // mirrored. Unchecking clears all three fields, including anything typed there by hand.
      chbfill.Click += delegate
      {
        if (chbfill.Checked)
        {
          txtUsername.Text = txtMobile.Text;
          txtPassword.Text = txtMobile.Text;
          txtRetypepassword.Text = txtMobile.Text;
        }
        else
        {

          txtUsername.Text = "";
          txtPassword.Text = "";
          txtRetypepassword.Text = "";
        }

      };

      var btnnewcustomer = FindViewById<Button>(Resource.Id.btnSave);

      btnnewcustomer.Click += async delegate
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
            addcusresult ac = new addcusresult();


            await Task.Run(() =>
            {
              // Runs on a pool thread. It reads stored merchant record id 1 twice, once for its
              // merchant id and once for fc, and passes the representer field exactly as entered.
              ac = s.addcuswithrepresenter(txtFirstName.Text, txtLastname.Text, txtUsername.Text, txtPassword.Text, txtRetypepassword.Text, txtNationalcode.Text, txtPostaladdress.Text, txtTel.Text, txtMobile.Text, merchantRepository.Getmerchant(1).lblMerchantid, txtrepresenter.Text,merchantRepository.Getmerchant(1).fc);
            }
            );
            // An empty error string means the service accepted the customer. The next step is
            // activating that customer's card, so the activecard screen is opened.
            if (ac.lblerr == "")
            {
              Toast.MakeText(this, "اطلاعات مشتری شما ثبت شد ، لطفاً کارت مشتری را فعال نمایید", ToastLength.Long).Show();
              StartActivity(typeof(activecard));
            }
            else
            {
              Toast.MakeText(this, ac.lblerr, ToastLength.Long).Show();
            }
          }
          catch
          {
            Toast.MakeText(this, "خطا", ToastLength.Short).Show();
          }
          // Reached after success, a service error and the catch path alike, so the loading dialog
          // is closed on each of them.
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
/// Empty handler for the alert's negative button. The AlertDialog closes itself on any button
/// press.
/// </summary>
private void CancelClicked(object sender, DialogClickEventArgs e)
{


}




/// <summary>
/// Same position-to-screen mapping as the card-activation screen. Case 1 opens a fresh, empty copy
/// of this form.
/// </summary>
void mRightDrawer_ItemClick(object sender, ListView.ItemClickEventArgs e)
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
/// Always writes the record with Id 1, which every Getmerchant(1) call reads. Logout passes null
/// for every field.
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
  // Aligns the drawer indicator with the drawer's actual state once creation has finished.
  mDrawerToggle.SyncState();
}

public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
{


  base.OnConfigurationChanged(newConfig);
  mDrawerToggle.OnConfigurationChanged(newConfig);
}

public override bool OnCreateOptionsMenu(IMenu menu)
{

  MenuInflater.Inflate(Resource.Menu.action_bar, menu);

  return base.OnCreateOptionsMenu(menu);
}


/// <summary>
/// The toggle handles the home button first and closes the right drawer if it is open. The
/// downloads item opens or closes the right drawer. An exception shows the problem alert and
/// returns false.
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
/// Shows the problem string in an info dialog whose only button uses the empty CancelClicked
/// handler.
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


}
