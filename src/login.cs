/*
 * Login activity that fills in stored credentials from the local merchant table, sends the typed
 * username and password to the web service and acts on the status string it returns. On "succeed"
 * it saves the merchant details as the single local row, inserting it on the first login and
 * overwriting row 1 after that, then opens the dashboard. On "deactive" it opens a payment page in
 * the browser for the outstanding amount, and any other status is shown as a toast. The remember
 * checkbox decides, through the static user and pass fields, whether the credentials are saved
 * with that row.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using VeldaRia;
using VeldaRia.webservice;
using DataAccess;
using SQLite;
using Exception = System.Exception;
using Thread = System.Threading.Thread;
using Android.Net;
using Android.OS;

namespace VeldaRia
{
    [Android.App.Activity(Label = "VeldaRia", Theme = "@style/android:Theme.Holo.Light.NoActionBar")]
    public class login : Activity
    {
        /// <summary>
        /// Loading dialog shown while the web call runs; it is dismissed on failure and after every
        /// response.
        /// </summary>
        private Dialog dialog;
        public bool isOnline;
        /// <summary>
        /// amount and desc are set only in the "deactive" branch and are used to build the payment
        /// page query.
        /// </summary>
        public static decimal amount;
        public static string desc;
        public static string mid;
        /// <summary>
        /// One entity reused by both save paths, which set its Id before every save.
        /// </summary>
        protected DataAccess.merchant newmerchant = new DataAccess.merchant();
        /// <summary>
        /// These hold the values saved with the merchant row; empty strings mean the credentials
        /// are not remembered.
        /// </summary>
        protected static string user = "";
        protected static string pass = "";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.login);

            ConnectivityManager cm = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
            NetworkInfo activeNetwork = cm.ActiveNetworkInfo;
            // Connectivity is checked once when the activity is created, so a connection that
            // appears later is not seen until it is created again.
            isOnline = (activeNetwork != null) && activeNetwork.IsConnected;

            SQLite3.Config(SQLite3.ConfigOption.Serialized);

            Button btnlogin = FindViewById<Button>(Resource.Id.btnlogin);
            EditText txtuser = FindViewById<EditText>(Resource.Id.txtuser);
            EditText txtpass = FindViewById<EditText>(Resource.Id.txtpass);
            CheckBox chbremember = FindViewById<CheckBox>(Resource.Id.chbremember);

            // The row count is checked first, and the && stops before row 1 is read from an empty
            // table; prefilling needs both the stored user and the stored password to be
            // non-empty.
            if (merchantRepository.Getmerchant().Count() != 0 && merchantRepository.Getmerchant(1).user != "" && merchantRepository.Getmerchant(1).pass != "")
            {
                txtuser.Text = merchantRepository.Getmerchant(1).user;
                txtpass.Text = merchantRepository.Getmerchant(1).pass;
                chbremember.Checked = true;
            }
            else
            {
                txtuser.Text = "";
                txtpass.Text = "";
            }

            // Takes a snapshot of the fields when the box is clicked; the login handler reads the
            // fields again, so the values saved are those present at login time.
            chbremember.Click += delegate
            {
                if (chbremember.Checked)
                {
                    user = txtuser.Text;
                    pass = txtpass.Text;
                }
                else
                {
                    user = "";
                    pass = "";
                }
            };

            btnlogin.Click+= async (a,b) =>
            {
                if (isOnline)
                {
                    AlertDialog.Builder mBuilder = new AlertDialog.Builder(this);
                    View mView = LayoutInflater.Inflate(Resource.Layout.LoadingDialog, null);
                    mBuilder.SetView(mView);
                    mBuilder.SetCancelable(false);
                    dialog = mBuilder.Create();
                    dialog.Show();

                    var s = new WebService();
                    merchanfinfo mi;
                    try
                    {
                        // The request runs on a thread-pool thread, and the continuation below
                        // comes back on the UI thread.
                        mi = await Task.Run(() => {
                            return s.getmerchantdetail(txtuser.Text, txtpass.Text);
                        });
                    }
                    catch (Exception)
                    {
                        // Dismissed before the return so the dialog, which cannot be cancelled,
                        // does not stay on screen.
                        dialog.Dismiss();
                        Android.Widget.Toast.MakeText(this, "خطا", Android.Widget.ToastLength.Short).Show();
                        return;
                    }

                    if (mi.lblerr == "succeed")
                    {
                        if (chbremember.Checked)
                        {
                            user = txtuser.Text;
                            pass = txtpass.Text;
                        }
                        else
                        {
                            user = "";
                            pass = "";
                        }

                        // The first successful login inserts a row; later ones rewrite Id 1, the
                        // same row the prefill at startup reads.
                        if (merchantRepository.Getmerchant().Count() == 0)
                            merchantInsert(mi.lblMerchantid, mi.lblMerchantName, mi.lblPoint, mi.lblRial, mi.lblerr,
                                user, pass,mi.fc);
                        else
                        {
                            merchantUpdate(mi.lblMerchantid, mi.lblMerchantName, mi.lblPoint, mi.lblRial, mi.lblerr,
                               user, pass,mi.fc);
                        }
                        StartActivity(typeof(dashboard));
                    }
                    else if (mi.lblerr == "deactive")
                    {
                        Toast.MakeText(this, "به علت بدهی به صفحه پرداخت هدایت میشوید", ToastLength.Long).Show();
                        // Convert.ToDecimal parses lblBedehi with the current culture.
                        amount = Convert.ToDecimal(mi.lblBedehi);
                        desc = "پرداخت توسط " + mi.lblMerchantName;

                        // For amount 1500 and merchant id 42 the query becomes
                        // amt=1500&id=42&desc= followed by the escaped description; only desc goes
                        // through EscapeDataString.
                        StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://www.pay.example/RequestPageMobile.aspx?amt=" + amount +
                                                                                          "&id=" + mi.lblMerchantid +
                                                                                          "&desc=" + System.Uri.EscapeDataString(desc)
                        )));
                    }
                    else
                    {
                        Android.Widget.Toast.MakeText(this, mi.lblerr, Android.Widget.ToastLength.Long).Show();
                    }

                    // Reached for all three statuses, so the dialog is closed whatever the reply.
                    if (dialog != null && dialog.IsShowing)
                    {
                        dialog.Dismiss();
                    }
                }
                else
                {
                    Android.Widget.Toast.MakeText(this, "دسترسی به اینترنت وجود ندارد", Android.Widget.ToastLength.Short).Show();
                }
            };
        }

        /// <summary>
        /// Saves with Id 0 on the first login; merchantUpdate differs only in using Id 1.
        /// </summary>
        private void merchantInsert(string lblMerchantid,
            string lblMerchantName,
            string lblPoint,
            string lblRial,
            string lblerr,
            string user,
            string pass,string fc)
        {
            newmerchant.Id = 0;
            newmerchant.lblMerchantid = lblMerchantid;
            newmerchant.lblMerchantName = lblMerchantName;
            newmerchant.lblPoint = lblPoint;
            newmerchant.lblRial = lblRial;
            newmerchant.lblerr = lblerr;
            newmerchant.user = user;
            newmerchant.pass = pass;
            newmerchant.fc = fc;

            merchantRepository.Savemerchant(newmerchant);
        }

        private void merchantUpdate(string lblMerchantid,
           string lblMerchantName,
           string lblPoint,
           string lblRial,
           string lblerr,
           string user,
            string pass,string fc)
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

            merchantRepository.Savemerchant(newmerchant);
        }
    }
}
