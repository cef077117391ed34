/*
 * Shows the page named in the "url" intent extra inside an in-app WebView.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Webkit;
using Android.Content;
using Android.Net;

namespace VeldaRia
{
    [Activity(Label = "سایت", Theme = "@style/android:Theme.Holo.Light.NoActionBar")]
    public class wview : Activity
    {
        public bool isOnline;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.wview);

            ConnectivityManager cm = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
            NetworkInfo activeNetwork = cm.ActiveNetworkInfo;
            isOnline = (activeNetwork != null) && activeNetwork.IsConnected;

            WebView myWebView = FindViewById<WebView>(Resource.Id.LocalWebView);

            // A plain WebViewClient keeps link navigation inside this WebView instead of passing
            // it to an external browser.
            myWebView.SetWebViewClient(new WebViewClient());

            // When the extra is missing, the placeholder text is passed to LoadUrl as the address.
            string address = Intent.GetStringExtra("url") ?? "Data not available";

            myWebView.LoadUrl(address);
        }
    }
}
