/*
 * Runs the merchant's main purchase screen. It loads the stored merchant record (Id 1) into header
 * labels, lets the operator type or scan a card number, and looks the card up through
 * WebService.showcarddetail to fill the customer labels. Purchases and credit spends go through
 * WebService.buy, buyfromcredit or kasrbuyfromcredit. Each lookup or purchase pads the card number
 * to 16 characters, shows a non-cancelable loading dialog held in the shared dialog field, and
 * runs the blocking web call on the thread pool via Task.Run; after the await it writes results to
 * the labels and dismisses the dialog. Purchases first show a confirmation dialog (buyalert or
 * buyfromcreditalert) whose positive button starts the matching async handler, and each
 * successful-lookup purchase ends with a fresh card lookup so the labels show the server's new
 * totals. A right-side navigation drawer, driven by the action bar and a drawer toggle, switches
 * screens, logs out by blanking the merchant record, or closes the app.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using VeldaRia.webservice;
using SQLite;
using ZXing;
using ZXing.Mobile;
using DataAccess;
using Android.Runtime;
using Android.Media;
using Android.Support.V4.Widget;
using Android.Graphics.Drawables;
using Android.Support.V4.App;
using System.Collections.Generic;

namespace VeldaRia
{
    /// <summary>
    /// Pins the activity to portrait and applies the custom action bar theme; OnCreate calls
    /// setters on ActionBar, so the theme must provide one.
    /// </summary>
    [Activity(Label = "خرید", Icon = "@drawable/icon", Theme = "@style/CustomActionBarTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class dashboard : Activity
    {
        /// <summary>
        /// Display copies of the drawer entries, each holding the resolved string of its menuint
        /// resource; click positions in mRightDrawer_ItemClick index into this order.
        /// </summary>
        private List<RightMenuAdapter.rightmenu> mRightItems = new List<RightMenuAdapter.rightmenu>();
        /// <summary>
        /// Single merchant object reused by merchantUpdate, which stamps Id 1 on it before saving,
        /// so it overwrites the same row that every Getmerchant(1) call reads.
        /// </summary>
        protected merchant newmerchant = new merchant();
        /// <summary>
        /// Loading dialog currently on screen; each lookup or purchase replaces it with a new one
        /// and dismisses it at the end only if it is still showing.
        /// </summary>
        private Dialog dialog;
        /// <summary>
        /// Sampled once in OnCreate; the button handlers consult this snapshot and do not re-check
        /// connectivity later.
        /// </summary>
        public bool isOnline;
        DrawerLayout mDrawerLayout;
        ListView mRightDrawer;
        ActionBarDrawerToggle mDrawerToggle;
        ArrayAdapter mRightAdapter;
      

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Must run before any FindViewById below, which otherwise returns null for these ids.
            SetContentView(Resource.Layout.dashboard);

            var connectivityManager = (ConnectivityManager)GetSystemService(ConnectivityService);
            var activeConnection = connectivityManager.ActiveNetworkInfo;
            // ActiveNetworkInfo is null when no network is active, which leaves isOnline false
            // without touching IsConnected.
            isOnline = (activeConnection != null) && activeConnection.IsConnected;

            // Serialized mode lets one SQLite connection be used from several threads;
            // Getmerchant(1) runs both on the UI thread and inside Task.Run lambdas on pool
            // threads. SQLite only accepts this configuration before it initializes, so it sits
            // before any repository call here.
            SQLite3.Config(SQLite3.ConfigOption.Serialized);

            mDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.myDrawer);

            mRightDrawer = FindViewById<ListView>(Resource.Id.rightListView);
            mRightDrawer.Tag = 1;

            // Fills variables.VarRightmenus, so it has to run before the loop below reads that
            // list.
            variables.menus();

            foreach (RightMenuAdapter.rightmenu menu in variables.VarRightmenus)
                mRightItems.Add(new RightMenuAdapter.rightmenu { menu = Resources.GetString(menu.menuint), icon = menu.icon });

            // Binds the action bar home icon to the drawer layout; the same string resource serves
            // as both the open and the close description.
            mDrawerToggle = new MyActionBarDrawerToggle(
              this,                                  //Host Activity
              mDrawerLayout,                         //DrawerLayout
              Resource.Drawable.ic_drawer,           //nav drawer icon to replace 'Up' caret
              Resource.String.mnuDashboard,          //open description
              Resource.String.mnuDashboard           //close description
            );
            mRightAdapter = new ArrayAdapter<RightMenuAdapter.rightmenu>(this, Resource.Layout.RightListTemplate, mRightItems);
            // The drawer shows its rows through RightMenuAdapter over mRightItems.
            mRightDrawer.Adapter = new RightMenuAdapter(this, mRightItems);
            
            // Registering the toggle as the drawer listener lets it update the home indicator as
            // the drawer slides open or shut.
            mDrawerLayout.SetDrawerListener(mDrawerToggle);

            // Enabling the home button routes taps on it to OnOptionsItemSelected, where the
            // toggle handles them.
            this.ActionBar.SetDisplayHomeAsUpEnabled(true);
            this.ActionBar.SetHomeButtonEnabled(true);
            this.ActionBar.SetDisplayShowTitleEnabled(true);

            mRightDrawer.ItemClick += mRightDrawer_ItemClick;
            

            mRightAdapter.NotifyDataSetChanged();
            // The scanner needs the Application context before btnReadBarcode calls Scan.
            MobileBarcodeScanner.Initialize(Application);

            TextView lblMerchantid = FindViewById<TextView>(Resource.Id.lblMerchantid);
            TextView lblMerchantName = FindViewById<TextView>(Resource.Id.lblMerchantName);
            TextView lblRial = FindViewById<TextView>(Resource.Id.lblRial);
            TextView lblPoint = FindViewById<TextView>(Resource.Id.lblPoint);
            EditText txtCardNum = FindViewById<EditText>(Resource.Id.txtCardNum);
            EditText txtAmount = FindViewById<EditText>(Resource.Id.txtAmount);
            CheckBox chkKasr = FindViewById<CheckBox>(Resource.Id.chkasr);
            // Header shows merchant record Id 1; the purchase handlers later re-read these same
            // labels and strip their grouping commas to get numbers for the web calls.
            lblMerchantid.Text = DataAccess.merchantRepository.Getmerchant(1).lblMerchantid;
            lblMerchantName.Text = DataAccess.merchantRepository.Getmerchant(1).lblMerchantName;
           
            // Formats with digit grouping, e.g. "1234567" becomes "1,234,567" under a
            // comma-separator culture; Convert.ToDecimal turns a null stored value into 0 and
            // throws FormatException on non-numeric text.
            lblRial.Text = String.Format("{0:#,0}", Convert.ToDecimal(DataAccess.merchantRepository.Getmerchant(1).lblRial));
            lblPoint.Text = String.Format("{0:#,0}", Convert.ToDecimal(DataAccess.merchantRepository.Getmerchant(1).lblPoint));
            TextView lblCustomerid = FindViewById<TextView>(Resource.Id.lblCustomerid);
            TextView lblName = FindViewById<TextView>(Resource.Id.lblName);
            TextView lblCardactived = FindViewById<TextView>(Resource.Id.lblCardactived);
            var lblmob = FindViewById<TextView>(Resource.Id.lblmob);
            TextView lblTotalpaidtous = FindViewById<TextView>(Resource.Id.lblTotalpaidtous);
            TextView lblTotalpointfromus = FindViewById<TextView>(Resource.Id.lblTotalpointfromus);
            TextView lblTotalcreditfromus = FindViewById<TextView>(Resource.Id.lblTotalcreditfromus);
            TextView lblCount = FindViewById<TextView>(Resource.Id.lblCount);
            TextView lblUsedCredit = FindViewById<TextView>(Resource.Id.lblUsedCredit);
            var lblRemainedCredit = FindViewById<TextView>(Resource.Id.lblRemainedCredit);
            TextView lblsecpass = FindViewById<TextView>(Resource.Id.lblsecpass);

            // Two buttons fetch card details (by scan or by typed number) and two start the
            // confirm-then-purchase flows.
            Button btnReadBarcode = FindViewById<Button>(Resource.Id.btnReadBarcode);
            Button btnRead = FindViewById<Button>(Resource.Id.btnRead);
            Button btnbuy = FindViewById<Button>(Resource.Id.btnBuy);
            Button btnbuyfromcredit = FindViewById<Button>(Resource.Id.btnBuyFromCredit);

            // Scan flow: online check, loading dialog, clear all customer labels and the card
            // field, scan, pad, look up, show results or error, dismiss, hide keyboard.
            btnReadBarcode.Click += async delegate
            {
                if (isOnline)
                {
                    // The dialog is non-cancelable so it stays up for the whole await and is
                    // closed only by the Dismiss call below.
                    AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);

                    var view = LayoutInflater.Inflate(Resource.Layout.LoadingDialog, null);
                    builder.SetView(view);
                    builder.SetCancelable(false);
                    dialog = builder.Create();
                    dialog.Show();
                    try
                    {
                        lblCustomerid.Text = "";
                        lblName.Text = "";
                        lblCardactived.Text = "";
                        lblmob.Text = "";
                        lblTotalpointfromus.Text = "";
                        lblTotalcreditfromus.Text = "";
                        lblTotalpaidtous.Text = "";
                        lblCount.Text = "";
                        txtCardNum.Text = "";
                        lblUsedCredit.Text = "";
                        lblRemainedCredit.Text = "";

                        // Awaits the camera scan; the decoded text replaces the card field before
                        // padding.
                        var result = await new MobileBarcodeScanner().Scan();
                        txtCardNum.Text = result.Text;
                        // Left-pads with zeros to 16 characters: "12345" (length 5) loops 11
                        // times, giving "0000000000012345". Input of 16 or more characters is left
                        // unchanged, since the loop runs zero times.
                        int i = txtCardNum.Text.Length;
                        string zeros = "";
                        for (int z = 0; z < (16 - i); z++)
                        {
                            zeros = "0" + zeros;
                        }
                        txtCardNum.Text = zeros + txtCardNum.Text;
                        var s = new WebService();
                        // Sends merchant id, padded card number and the merchant's fc value;
                        // Task.Run keeps the blocking call off the UI thread, and the await
                        // resumes on it so the labels can be set.
                        carddetailinfo ci = await Task.Run(() => s.showcarddetail(DataAccess.merchantRepository.Getmerchant(1).lblMerchantid, txtCardNum.Text, DataAccess.merchantRepository.Getmerchant(1).fc));

                        // An empty lblerr means success; any other text is the server's message
                        // and is shown unchanged in a toast.
                        if (ci.lblerr == "")
                        {
                            lblCustomerid.Text = ci.lblCustomerid;
                            lblName.Text = ci.lblCardfname + " " + ci.lblcardlname;
                            // Exact, case-sensitive comparison with "True"; any other value,
                            // including null, selects the second label.
                            if (ci.lblCardactived == "True")
                            {
                                lblCardactived.Text = "فعال";
                            }
                            else
                            {
                                lblCardactived.Text = " غیر فعال";
                            }
                            // Numeric strings from the server are parsed and regrouped; a
                            // non-numeric one throws and lands in the catch below.
                            lblTotalpaidtous.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalpaidtous));
                            lblmob.Text = ci.lblmob;
                            // lblsecpass is not cleared before the lookup in this handler, so
                            // after a failed lookup it keeps the previous card's value.
                            lblsecpass.Text = ci.lblsecpass;
                            lblTotalpointfromus.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalpointfromus));
                            lblTotalcreditfromus.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalcreditfromus));
                            lblCount.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblCount));
                            lblUsedCredit.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblUsedCredit));
                            lblRemainedCredit.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblRemainedCredit));
                        }
                        else
                        {
                            Toast.MakeText(this, ci.lblerr, ToastLength.Short).Show();
                        }
                    }
                    catch
                    {
                        Toast.MakeText(this, "خطا", ToastLength.Short).Show();
                    }
                    // Guards against a dialog already closed or never created before calling
                    // Dismiss.
                    if ((this.dialog != null) && this.dialog.IsShowing)
                    {
                        this.dialog.Dismiss();
                    }
                }
                else
                {
                    // Offline path: no dialog and no web call, only a toast.
                    Toast.MakeText(this, "دسترسی به اینترنت وجود ندارد", ToastLength.Short).Show();
                }
                // Runs on both the online and the offline path.
                HideSoftKeyboard();
            };


            // Same lookup as the scan button but uses the typed number; txtCardNum is not cleared
            // first, since it is the input.
            btnRead.Click += async delegate
            {
                if (isOnline)
                {
                    AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);

                    var view = LayoutInflater.Inflate(Resource.Layout.LoadingDialog, null);
                    builder.SetView(view);
                    builder.SetCancelable(false);
                    dialog = builder.Create();
                    dialog.Show();
                    try
                    {
                        lblCustomerid.Text = "";
                        lblName.Text = "";
                        lblCardactived.Text = "";
                        lblmob.Text = "";
                        lblTotalpointfromus.Text = "";
                        lblTotalcreditfromus.Text = "";
                        lblTotalpaidtous.Text = "";
                        lblCount.Text = "";
                        lblUsedCredit.Text = "";
                        lblRemainedCredit.Text = "";

                        // Pads the typed text to 16 characters and writes it back, so the field
                        // shows the padded number that is then sent.
                        int i = txtCardNum.Text.Length;
                        string zeros = "";
                        for (int z = 0; z < (16 - i); z++)
                        {
                            zeros = "0" + zeros;
                        }
                        txtCardNum.Text = zeros + txtCardNum.Text;
                        var s = new WebService();
                        // Lookup with the padded number, same arguments as in the scan flow.
                        carddetailinfo ci = await Task.Run(() => s.showcarddetail(DataAccess.merchantRepository.Getmerchant(1).lblMerchantid, txtCardNum.Text, DataAccess.merchantRepository.Getmerchant(1).fc));

                        if (ci.lblerr == "")
                        {
                            lblCustomerid.Text = ci.lblCustomerid;
                            lblName.Text = ci.lblCardfname + " " + ci.lblcardlname;
                            if (ci.lblCardactived == "True")
                            {
                                lblCardactived.Text = "فعال";
                            }
                            else
                            {
                                lblCardactived.Text = " غیر فعال";
                            }
                            lblTotalpaidtous.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalpaidtous));
                            lblmob.Text = ci.lblmob;
                            lblsecpass.Text = ci.lblsecpass;
                            lblTotalpointfromus.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalpointfromus));
                            lblTotalcreditfromus.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalcreditfromus));
                            lblCount.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblCount));
                            lblUsedCredit.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblUsedCredit));
                            lblRemainedCredit.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblRemainedCredit));
                        }
                        else
                        {
                            Toast.MakeText(this, ci.lblerr, ToastLength.Short).Show();
                        }
                    }
                    catch
                    {
                        Toast.MakeText(this, "خطا", ToastLength.Short).Show();
                    }
                    if ((this.dialog != null) && this.dialog.IsShowing)
                    {
                        this.dialog.Dismiss();
                    }
                }
                else
                {
                    Toast.MakeText(this, "دسترسی به اینترنت وجود ندارد", ToastLength.Short).Show();
                }
                HideSoftKeyboard();
            };

            // Requires both fields to be non-empty before going further. The delegate is async but
            // awaits nothing; the purchase itself happens later in buyClicked.
            btnbuy.Click += async delegate
            {
                if (txtCardNum.Text != "" && txtAmount.Text != "")
                {
                    if (isOnline)
                    {
                        // Only shows the confirmation dialog; nothing is sent until its positive
                        // button fires buyClicked.
                        buyalert();
                    }
                    else
                    {
                        Toast.MakeText(this, "دسترسی به اینترنت وجود ندارد", ToastLength.Short).Show();
                    }
                }
                else
                {
                    msgalert("مبلغ و شماره کارت را پر نمایید");
                }
            };
            // Same validation for the credit purchase, leading to buyfromcreditalert and then
            // buyfromcreditClicked.
            btnbuyfromcredit.Click += async delegate
            {
                if (txtCardNum.Text != "" && txtAmount.Text != "")
                {
                    if (isOnline)
                    {
                        buyfromcreditalert();
                    }
                    else
                    {
                        Toast.MakeText(this, "دسترسی به اینترنت وجود ندارد", ToastLength.Short).Show();
                    }
                }
                else
                {
                    msgalert("مبلغ و شماره کارت را پر نمایید");
                }
            };
        }

        /// <summary>
        /// Builds the purchase confirmation from the grouped amount plus the buyask resource text.
        /// The positive button runs buyClicked; the negative button uses the mnuDashboard string as
        /// its label and the no-op CancelClicked, so it only closes the dialog.
        /// </summary>
        private void buyalert()
        {

            AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
            var view = LayoutInflater.Inflate(Resource.Layout.InfoDetailDialog, null);
            TextView lblresult = view.FindViewById<TextView>(Resource.Id.InfoDetail);
            // Reads the activity's amount field, not a view inside the inflated dialog.
            EditText txtAmount = FindViewById<EditText>(Resource.Id.txtAmount);
            lblresult.Text = "مبلغ : " + String.Format("{0:#,0}", Convert.ToDecimal(txtAmount.Text)) + " تومان " + Resources.GetString(Resource.String.buyask);
            builder.SetView(view);
            builder.SetPositiveButton(Resource.String.txtYes, buyClicked);
            builder.SetNegativeButton(Resource.String.mnuDashboard, CancelClicked);
            builder.Create().Show();
        }
        /// <summary>
        /// Order: loading dialog, reload merchant labels, clear customer labels, pad card, look up
        /// card, project the new credit, call buy, look up again to refresh, then report. A failed
        /// first lookup stops before buy.
        /// </summary>
        private async void buyClicked(object sender, DialogClickEventArgs e)
        {

            AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);

            var view = LayoutInflater.Inflate(Resource.Layout.LoadingDialog, null);

            builder.SetView(view);
            builder.SetCancelable(false);
            dialog = builder.Create();
            dialog.Show();

            TextView lblMerchantid = FindViewById<TextView>(Resource.Id.lblMerchantid);
            TextView lblMerchantName = FindViewById<TextView>(Resource.Id.lblMerchantName);
            TextView lblRial = FindViewById<TextView>(Resource.Id.lblRial);
            TextView lblPoint = FindViewById<TextView>(Resource.Id.lblPoint);
            EditText txtCardNum = FindViewById<EditText>(Resource.Id.txtCardNum);
            EditText txtAmount = FindViewById<EditText>(Resource.Id.txtAmount);
            // Reloading and reformatting the merchant labels from the record means the
            // comma-stripping parses below use stored values, not anything left on screen.
            lblMerchantid.Text = DataAccess.merchantRepository.Getmerchant(1).lblMerchantid;
            lblMerchantName.Text = DataAccess.merchantRepository.Getmerchant(1).lblMerchantName;
            lblRial.Text = String.Format("{0:#,0}", Convert.ToDecimal(DataAccess.merchantRepository.Getmerchant(1).lblRial));
            lblPoint.Text = String.Format("{0:#,0}", Convert.ToDecimal(DataAccess.merchantRepository.Getmerchant(1).lblPoint));
            TextView lblCustomerid = FindViewById<TextView>(Resource.Id.lblCustomerid);
            TextView lblName = FindViewById<TextView>(Resource.Id.lblName);
            TextView lblCardactived = FindViewById<TextView>(Resource.Id.lblCardactived);
            var lblmob = FindViewById<TextView>(Resource.Id.lblmob);
            TextView lblTotalpaidtous = FindViewById<TextView>(Resource.Id.lblTotalpaidtous);
            TextView lblTotalpointfromus = FindViewById<TextView>(Resource.Id.lblTotalpointfromus);
            TextView lblTotalcreditfromus = FindViewById<TextView>(Resource.Id.lblTotalcreditfromus);
            TextView lblCount = FindViewById<TextView>(Resource.Id.lblCount);
            TextView lblUsedCredit = FindViewById<TextView>(Resource.Id.lblUsedCredit);
            var lblRemainedCredit = FindViewById<TextView>(Resource.Id.lblRemainedCredit);
            TextView lblsecpass = FindViewById<TextView>(Resource.Id.lblsecpass);
            try
            {
                lblCustomerid.Text = "";
                lblName.Text = "";
                lblCardactived.Text = "";
                lblmob.Text = "";
                lblTotalpointfromus.Text = "";
                lblTotalpaidtous.Text = "";
                lblTotalcreditfromus.Text = "";
                lblCount.Text = "";
                lblUsedCredit.Text = "";
                lblRemainedCredit.Text = "";

                var s = new WebService();
                carddetailinfo ci;
                int i = txtCardNum.Text.Length;
                string zeros = "";
                for (int z = 0; z < (16 - i); z++)
                {
                    zeros = "0" + zeros;
                }
                // Same 16-character zero padding as the lookup buttons; the padded number is also
                // the one passed to buy.
                txtCardNum.Text = zeros + txtCardNum.Text;
                ci = await Task.Run(() => s.showcarddetail(DataAccess.merchantRepository.Getmerchant(1).lblMerchantid, txtCardNum.Text, DataAccess.merchantRepository.Getmerchant(1).fc));

                // Only a successful lookup leads to the purchase; otherwise the lookup error is
                // shown and buy is never called.
                if (ci.lblerr == "")
                {
                    lblCustomerid.Text = ci.lblCustomerid;
                    lblName.Text = ci.lblCardfname + " " + ci.lblcardlname;
                    if (ci.lblCardactived == "True")
                    {
                        lblCardactived.Text = "فعال";
                    }
                    else
                    {
                        lblCardactived.Text = " غیر فعال";
                    }
                    lblTotalpaidtous.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalpaidtous));
                    lblmob.Text = ci.lblmob;
                    lblsecpass.Text = ci.lblsecpass;
                    lblTotalpointfromus.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalpointfromus));
                    lblTotalcreditfromus.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalcreditfromus));
                    lblCount.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblCount));
                    lblUsedCredit.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblUsedCredit));
                    lblRemainedCredit.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblRemainedCredit));
                    // Grouping commas are removed so Convert.ToDecimal can parse the displayed
                    // values.
                    decimal amount1 = Convert.ToDecimal(txtAmount.Text.Replace(",", ""));
                    decimal lblpoint1 = Convert.ToDecimal(lblPoint.Text.Replace(",", ""));
                    decimal lblrial1 = Convert.ToDecimal(lblRial.Text.Replace(",", ""));
                    // Points earned for the amount: 50000 / 1000 (rial) * 10 (point) = 500.
                    // Convert.ToInt64 rounds to nearest with ties to even; a zero lblRial throws
                    // DivideByZeroException, which the catch turns into the generic error.
                    long zarib = Convert.ToInt64(amount1 / lblrial1 * lblpoint1);
                    // Replaces the displayed credit with the unformatted projected credit, e.g.
                    // 1200 + 500 gives "1700". This is the credit value passed to buy.
                    lblRemainedCredit.Text = (Convert.ToDecimal(ci.lblRemainedCredit) + zarib).ToString();

                    // buy receives the amount twice, card number, raw activation flag, point and
                    // rial rates, merchant id, customer full name, merchant name, mobile,
                    // projected credit and fc, all with commas stripped where numeric.
                    buyresult b = await Task.Run(() => s.buy(txtAmount.Text.Replace(",", ""), txtCardNum.Text,
                    txtAmount.Text.Replace(",", ""), ci.lblCardactived,
                    lblPoint.Text.Replace(",", ""), lblRial.Text.Replace(",", ""), lblMerchantid.Text, ci.lblCardfname + " " + ci.lblcardlname, lblMerchantName.Text,
                      lblmob.Text, lblRemainedCredit.Text.Replace(",", ""), DataAccess.merchantRepository.Getmerchant(1).fc));

                    // A second lookup replaces the projected figures with the server's totals
                    // after the purchase.
                    ci = await Task.Run(() => s.showcarddetail(DataAccess.merchantRepository.Getmerchant(1).lblMerchantid, txtCardNum.Text, DataAccess.merchantRepository.Getmerchant(1).fc));

                    if (ci.lblerr == "")
                    {
                        lblCustomerid.Text = ci.lblCustomerid;
                        lblName.Text = ci.lblCardfname + " " + ci.lblcardlname;
                        if (ci.lblCardactived == "True")
                        {
                            lblCardactived.Text = "فعال";
                        }
                        else
                        {
                            lblCardactived.Text = " غیر فعال";
                        }
                        lblTotalpaidtous.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalpaidtous));
                        lblmob.Text = ci.lblmob;
                        lblsecpass.Text = ci.lblsecpass;
                        lblTotalpointfromus.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalpointfromus));
                        lblTotalcreditfromus.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalcreditfromus));
                        lblCount.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblCount));
                        lblUsedCredit.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblUsedCredit));
                        lblRemainedCredit.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblRemainedCredit));
                    }
                    else
                    {
                        // A refresh error is shown even when buy succeeded, and the buy result
                        // dialog below is then shown too, so two dialogs can stack.
                        msgalert(ci.lblerr);
                    }

                    // On success only the amount is cleared; the card number stays for a following
                    // purchase.
                    if (b.lblerr == "")
                    {
                        txtAmount.Text = "";
                        msgalert("خرید انجام شد");

                    }
                    else
                    {
                        msgalert(b.lblerr);

                    }
                }
                else
                {
                    msgalert(ci.lblerr);
                }

            }
            catch
            {
                msgalert("خطا");
            }
            if ((this.dialog != null) && this.dialog.IsShowing)
            {
                this.dialog.Dismiss();
            }
            HideSoftKeyboard();
        }


        /// <summary>
        /// Same confirmation as buyalert but with the buyfromcreditask text, and a positive button
        /// labeled from buyfromcredit that runs buyfromcreditClicked.
        /// </summary>
        private void buyfromcreditalert()
        {

            AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
            var view = LayoutInflater.Inflate(Resource.Layout.InfoDetailDialog, null);
            TextView lblresult = view.FindViewById<TextView>(Resource.Id.InfoDetail);
            EditText txtAmount = FindViewById<EditText>(Resource.Id.txtAmount);
            lblresult.Text = "مبلغ : " + String.Format("{0:#,0}", Convert.ToDecimal(txtAmount.Text)) + " تومان " + Resources.GetString(Resource.String.buyfromcreditask);
            builder.SetView(view);
            builder.SetPositiveButton(Resource.String.buyfromcredit, buyfromcreditClicked);
            builder.SetNegativeButton(Resource.String.mnuDashboard, CancelClicked);
            builder.Create().Show();
        }
        /// <summary>
        /// Follows buyClicked's order, but no points are added. The looked-up remaining credit,
        /// total credit and used credit are sent as shown, and the checkbox picks which server
        /// method runs.
        /// </summary>
        private async void buyfromcreditClicked(object sender, DialogClickEventArgs e)
        {

            AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);

            var view = LayoutInflater.Inflate(Resource.Layout.LoadingDialog, null);

            builder.SetView(view);
            builder.SetCancelable(false);
            dialog = builder.Create();
            dialog.Show();

            TextView lblMerchantid = FindViewById<TextView>(Resource.Id.lblMerchantid);
            TextView lblMerchantName = FindViewById<TextView>(Resource.Id.lblMerchantName);
            TextView lblRial = FindViewById<TextView>(Resource.Id.lblRial);
            TextView lblPoint = FindViewById<TextView>(Resource.Id.lblPoint);
            EditText txtCardNum = FindViewById<EditText>(Resource.Id.txtCardNum);
            EditText txtAmount = FindViewById<EditText>(Resource.Id.txtAmount);
            lblMerchantid.Text = DataAccess.merchantRepository.Getmerchant(1).lblMerchantid;
            lblMerchantName.Text = DataAccess.merchantRepository.Getmerchant(1).lblMerchantName;
            lblRial.Text = String.Format("{0:#,0}", Convert.ToDecimal(DataAccess.merchantRepository.Getmerchant(1).lblRial));
            lblPoint.Text = String.Format("{0:#,0}", Convert.ToDecimal(DataAccess.merchantRepository.Getmerchant(1).lblPoint));
            TextView lblCustomerid = FindViewById<TextView>(Resource.Id.lblCustomerid);
            TextView lblName = FindViewById<TextView>(Resource.Id.lblName);
            TextView lblCardactived = FindViewById<TextView>(Resource.Id.lblCardactived);
            var lblmob = FindViewById<TextView>(Resource.Id.lblmob);
            TextView lblTotalpaidtous = FindViewById<TextView>(Resource.Id.lblTotalpaidtous);
            TextView lblTotalpointfromus = FindViewById<TextView>(Resource.Id.lblTotalpointfromus);
            var lblTotalcreditfromus = FindViewById<TextView>(Resource.Id.lblTotalcreditfromus);
            TextView lblCount = FindViewById<TextView>(Resource.Id.lblCount);
            var lblUsedCredit = FindViewById<TextView>(Resource.Id.lblUsedCredit);
            var lblRemainedCredit = FindViewById<TextView>(Resource.Id.lblRemainedCredit);
            TextView lblsecpass = FindViewById<TextView>(Resource.Id.lblsecpass);

            try
            {

                lblCustomerid.Text = "";
                lblName.Text = "";
                lblCardactived.Text = "";
                lblmob.Text = "";
                lblTotalpointfromus.Text = "";
                lblTotalcreditfromus.Text = "";
                lblTotalpaidtous.Text = "";
                lblCount.Text = "";
                lblUsedCredit.Text = "";
                lblRemainedCredit.Text = "";

                var s = new WebService();
                carddetailinfo ci;
                int i = txtCardNum.Text.Length;
                string zeros = "";
                for (int z = 0; z < (16 - i); z++)
                {
                    zeros = "0" + zeros;
                }
                txtCardNum.Text = zeros + txtCardNum.Text;
                ci = await Task.Run(() => s.showcarddetail(DataAccess.merchantRepository.Getmerchant(1).lblMerchantid, txtCardNum.Text, DataAccess.merchantRepository.Getmerchant(1).fc));

                if (ci.lblerr == "")
                {
                    lblCustomerid.Text = ci.lblCustomerid;
                    lblName.Text = ci.lblCardfname + " " + ci.lblcardlname;
                    if (ci.lblCardactived == "True")
                    {
                        lblCardactived.Text = "فعال";
                    }
                    else
                    {
                        lblCardactived.Text = " غیر فعال";
                    }
                    lblTotalpaidtous.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalpaidtous));
                    lblmob.Text = ci.lblmob;
                    lblsecpass.Text = ci.lblsecpass;
                    lblTotalpointfromus.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalpointfromus));
                    lblTotalcreditfromus.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalcreditfromus));
                    lblCount.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblCount));
                    lblUsedCredit.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblUsedCredit));
                    // These formatted credit labels are read back and stripped of commas as
                    // arguments to the credit call below.
                    lblRemainedCredit.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblRemainedCredit));

                    buyresult b;
                    // The checkbox is read when the confirmation is accepted, not when the button
                    // was pressed. Checked calls kasrbuyfromcredit and unchecked calls
                    // buyfromcredit, with the same arguments.
                    if (FindViewById<CheckBox>(Resource.Id.chkasr).Checked)
                        b = await Task.Run(() => s.kasrbuyfromcredit(txtAmount.Text.Replace(",", ""), txtCardNum.Text,
                        txtAmount.Text.Replace(",", ""), ci.lblCardactived,
                        lblPoint.Text.Replace(",", ""), lblRial.Text.Replace(",", ""), lblMerchantid.Text, ci.lblCardfname + " " + ci.lblcardlname, lblMerchantName.Text, lblmob.Text, lblRemainedCredit.Text.Replace(",", ""),
                        lblTotalcreditfromus.Text.Replace(",", ""), lblUsedCredit.Text.Replace(",", ""), DataAccess.merchantRepository.Getmerchant(1).fc));
                    else
                        b = await Task.Run(() => s.buyfromcredit(txtAmount.Text.Replace(",", ""), txtCardNum.Text,
                        txtAmount.Text.Replace(",", ""), ci.lblCardactived,
                        lblPoint.Text.Replace(",", ""), lblRial.Text.Replace(",", ""), lblMerchantid.Text, ci.lblCardfname + " " + ci.lblcardlname, lblMerchantName.Text, lblmob.Text, lblRemainedCredit.Text.Replace(",", ""),
                        lblTotalcreditfromus.Text.Replace(",", ""), lblUsedCredit.Text.Replace(",", ""), DataAccess.merchantRepository.Getmerchant(1).fc));
                    // Every label, including lblsecpass, is blanked before the refresh, so a
                    // failed refresh leaves empty fields instead of pre-purchase figures.
                    lblCustomerid.Text = "";
                    lblName.Text = "";
                    lblCardactived.Text = "";
                    lblmob.Text = "";
                    lblsecpass.Text = "";
                    lblTotalpaidtous.Text = "";
                    lblTotalpointfromus.Text = "";
                    lblTotalcreditfromus.Text = "";
                    lblCount.Text = "";
                    lblUsedCredit.Text = "";
                    lblRemainedCredit.Text = "";
                    // Refresh lookup; its outcome is reported separately from the purchase result
                    // below.
                    ci = await Task.Run(() => s.showcarddetail(DataAccess.merchantRepository.Getmerchant(1).lblMerchantid, txtCardNum.Text, DataAccess.merchantRepository.Getmerchant(1).fc));

                    if (ci.lblerr == "")
                    {
                        lblCustomerid.Text = ci.lblCustomerid;
                        lblName.Text = ci.lblCardfname + " " + ci.lblcardlname;
                        if (ci.lblCardactived == "True")
                        {
                            lblCardactived.Text = "فعال";
                        }
                        else
                        {
                            lblCardactived.Text = " غیر فعال";
                        }
                        lblTotalpaidtous.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalpaidtous));
                        lblmob.Text = ci.lblmob;
                        lblsecpass.Text = ci.lblsecpass;
                        lblTotalpointfromus.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalpointfromus));
                        lblTotalcreditfromus.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblTotalcreditfromus));
                        lblCount.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblCount));
                        lblUsedCredit.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblUsedCredit));
                        lblRemainedCredit.Text = String.Format("{0:#,0}", Convert.ToDecimal(ci.lblRemainedCredit));
                    }
                    else
                    {
                        msgalert(ci.lblerr);
                    }

                    // Success clears only the amount, as in buyClicked; a server error text is
                    // shown as is.
                    if (b.lblerr == "")
                    {
                        txtAmount.Text = "";
                        msgalert("از اعتبار استفاده شد");

                    }
                    else
                    {
                        msgalert(b.lblerr);

                    }
                }
                else
                {
                    msgalert(ci.lblerr);
                }

            }
            catch
            {
                msgalert("خطا");
            }
            if ((this.dialog != null) && this.dialog.IsShowing)
            {
                this.dialog.Dismiss();
            }
            HideSoftKeyboard();
        }

        /// <summary>
        /// Shows a message in the info dialog with a single button that just closes it, then hides
        /// the keyboard.
        /// </summary>
        private void msgalert(string msg)
        {
            AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
            var view = LayoutInflater.Inflate(Resource.Layout.InfoDetailDialog, null);
            TextView lblresult = view.FindViewById<TextView>(Resource.Id.InfoDetail);
            lblresult.Text = msg;
            builder.SetView(view);
            builder.SetNegativeButton(Resource.String.txtok, CancelClicked);
            builder.Create().Show();
            HideSoftKeyboard();

        }
        /// <summary>
        /// No-op handler: a dialog button closes its dialog after the click, so nothing more is
        /// needed here.
        /// </summary>
        private void CancelClicked(object sender, DialogClickEventArgs e)
        {
        }
        /// <summary>
        /// Overwrites merchant record Id 1 with the given values through newmerchant. Called with
        /// all nulls at logout, after which Getmerchant(1) returns a record with empty fields.
        /// </summary>
        private void merchantUpdate(string lblMerchantid, string lblMerchantName, string lblPoint, string lblRial, string lblerr, string user, string pass, string fc)
        {
            newmerchant.Id = 1;
            newmerchant.lblMerchantid = lblMerchantid;
            newmerchant.lblMerchantName = lblMerchantName;
            newmerchant.lblPoint = lblPoint;
            newmerchant.lblRial = lblRial;
            newmerchant.lblerr = lblerr;
            newmerchant.user = user;
            newmerchant.pass = pass;
            newmerchant.fc = fc;
            DataAccess.merchantRepository.Savemerchant(newmerchant);
        }
        /// <summary>
        /// Back presses do nothing, because base is not called and the activity is not finished.
        /// </summary>
        public override void OnBackPressed()
        {
        }

        /// <summary>
        /// Positions follow the order of variables.VarRightmenus. Position 0 starts another
        /// dashboard on top of this one, 3 blanks the merchant record and then opens login, and 4
        /// closes the app. Other positions do nothing.
        /// </summary>
        private void mRightDrawer_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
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
                    merchantUpdate(null, null, null, null, null, null, null, null);
                    StartActivity(typeof(login));
                    break;
                case 4:
                    closeApplication();
                    break;
            }

        }

        protected void HideSoftKeyboard()
        {
            // Hiding needs the focused view's window token; with no focused view nothing is done.
            var inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            if (this.CurrentFocus != null)
                inputMethodManager.HideSoftInputFromWindow(this.CurrentFocus.WindowToken, HideSoftInputFlags.None);

        }

        //------------------------------------------------------------------
        public void closeApplication()
        {
            // Finishes this activity and the ones below it in the task that share its affinity.
            FinishAffinity();
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
            // Aligns the home indicator with the drawer's actual open state after the activity's
            // state is restored.
            mDrawerToggle.SyncState();
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // Forwards configuration changes so the toggle can refresh its indicator.
            mDrawerToggle.OnConfigurationChanged(newConfig);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Adds the action bar items, among them the downloads item that opens and closes the
            // right drawer.
            MenuInflater.Inflate(Resource.Menu.action_bar, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            bool b;
            try
            {
                // The toggle consumes home-button taps; when it does, the right drawer is closed
                // if open, and the tap is reported as handled.
                if (mDrawerToggle.OnOptionsItemSelected(item))
                {
                    if (mDrawerLayout.IsDrawerOpen(mRightDrawer)) mDrawerLayout.CloseDrawer(mRightDrawer);
                    return true;
                }
                else
                {
                    // Items other than downloads go to the base class, whose result is returned.
                    if (item.ItemId != Resource.Id.downloads)
                    {
                        b = base.OnOptionsItemSelected(item);
                    }
                    else
                    {
                        // The downloads item toggles the right drawer: close it if open, otherwise
                        // open it.
                        if (mDrawerLayout.IsDrawerOpen(mRightDrawer))
                            mDrawerLayout.CloseDrawer(mRightDrawer);
                        else
                            mDrawerLayout.OpenDrawer(mRightDrawer);
                        return true;
                    }

                }
            }
            catch (Exception)
            {
                // Any exception while handling the item shows newalert and reports the item as not
                // handled.
                newalert();
                return false;
            }
            return b;
        }

        /// <summary>
        /// Shows the txtnewversion text in the UpdateDetailDialog layout with a single button that
        /// closes it.
        /// </summary>
        private void newalert()
        {
            AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
            var view = LayoutInflater.Inflate(Resource.Layout.UpdateDetailDialog, null);
            TextView lblresult = view.FindViewById<TextView>(Resource.Id.InfoDetail);
            lblresult.Text = Resources.GetString(Resource.String.txtnewversion);
            builder.SetView(view);
            builder.SetNegativeButton(Resource.String.txtok, CancelClicked);
            builder.Create().Show();

        }
    }

}
