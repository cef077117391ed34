/*
 * Launcher activity that checks connectivity, asks a web service for the current app version and
 * sends the user either to the login activity or into an update flow. If the reported version
 * differs, a "-force" marker in the reported app name starts an APK download at once; otherwise a
 * dialog lets the user choose between updating and going on to login. DownloadFile saves the APK
 * to the external download folder with WebClient and shows progress in the layout's progress bar.
 * When the download finishes, the installer is offered only if MatchesInstalledSignature finds
 * that the file has this app's package name and signing certificates.
 */
using Android.App;
using System;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using VeldaRia;
using VeldaRia.webservice;
using Java.IO;
using SQLite;

using Android.Views.InputMethods;
using Debug = System.Diagnostics.Debug;
using Console = System.Console;
using ZXing.Mobile;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using System.Net;
using System.Threading.Tasks;

namespace VeldaRia
{
    [Activity(Label = "VeldaRia", Theme = "@style/android:Theme.Holo.Light.NoActionBar", Icon = "@drawable/icon", NoHistory = true, MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView },
        DataScheme="wori",
        DataHost = "pay.example",
        DataPathPrefix = "/",Categories = new[]{Android.Content.Intent.CategoryDefault,Intent.CategoryBrowsable})]
    public class SplashScreen : Activity
    {
        public static int le = 0;
        public static int pro = 0;
        // Compared with the service's appversion by exact string equality, so any difference,
        // including a lower server value, counts as an update.
        public static string ver = "1.0.1.5";
        // Read once in OnCreate from the active network and not refreshed afterwards.
        public bool isOnline;
        private Android.App.NotificationManager _notificationManager;

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.SplashScreen);

            ConnectivityManager cm = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
            NetworkInfo activeNetwork = cm.ActiveNetworkInfo;
            // A null ActiveNetworkInfo means no network at all, and the && stops before
            // IsConnected is read on null.
            isOnline = (activeNetwork != null) && activeNetwork.IsConnected;

            ProgressBar pg = FindViewById<ProgressBar>(Resource.Id.ProgressBar);
            // Stays hidden until a download starts or the update dialog is shown.
            pg.Visibility = ViewStates.Gone;

            // Sets SQLite's process-wide serialized threading mode, which lets one connection be
            // used from several threads; login makes the same call.
            SQLite3.Config(SQLite3.ConfigOption.Serialized);

            if (isOnline)
            {
                var s = new WebService();
                updateinfo info;
                try
                {
                    // The version request runs on a thread-pool thread so the UI thread is not
                    // blocked, and execution resumes on the UI thread after the await, so the
                    // toasts and StartActivity calls below run there.
                    info = await Task.Run(() => {
                        return s.update(ver);
                    });
                }
                catch (Exception)
                {
                    Toast.MakeText(this, "خطا", ToastLength.Short).Show();
                    // Any failure of the request closes this activity and every activity below it
                    // in the task; the return keeps the unassigned info from being read.
                    FinishAffinity();
                    return;
                }

                if (ver == info.appversion)
                {
                    Java.Lang.Thread.Sleep(300);
                    // Because the activity is declared NoHistory, it leaves the back stack once
                    // login starts.
                    StartActivity(typeof(login));
                }
                else if (info.appname.Contains("-force"))
                {
                    Toast.MakeText(this, "نیاز به ورژن جدید ، بروز رسانی ضروری است", ToastLength.Long).Show();
                    // Removes any earlier download first; File.Delete does nothing when the file
                    // is missing.
                    global::System.IO.File.Delete(Android.OS.Environment.ExternalStorageDirectory + "/download/veldaria.apk");
                    DownloadFile(info.appaddress, Android.OS.Environment.ExternalStorageDirectory + "/download/");

                    // The forced path keeps the user on the splash screen with progress visible
                    // and offers no way on to login.
                    pg.Visibility = ViewStates.Visible;
                }

                else
                {
                    updatealert();
                }

            }
            else
            {
                Toast.MakeText(this, "دسترسی به اینترنت وجود ندارد", ToastLength.Short).Show();
                Java.Lang.Thread.Sleep(300);
                FinishAffinity();
            }
        }

        // Builds a dialog that cannot be cancelled, so Back does not close it and the user must
        // pick a button: the positive one runs okClicked, the negative one runs CancelClicked.
        private void updatealert()
        {
            AlertDialog.Builder mBuilder = new AlertDialog.Builder(this);
            View mView = LayoutInflater.Inflate(Resource.Layout.UpdateDetailDialog, null);
            TextView tv = mView.FindViewById<TextView>(Resource.Id.InfoDetail);

            ProgressBar pg = FindViewById<ProgressBar>(Resource.Id.ProgressBar);
            pg.Visibility = ViewStates.Visible;

            tv.Text = Resources.GetString(Resource.String.updateq);
            
            mBuilder.SetCancelable(false);
            mBuilder.SetView(mView);
            mBuilder.SetPositiveButton(Resources.GetString(Resource.String.update), okClicked);
            mBuilder.SetNegativeButton(Resources.GetString(Resource.String.kheir), CancelClicked);
            mBuilder.Create().Show();
        }

        // Asks the service for update info again instead of reusing the first answer, then starts
        // the download; any failure falls back to CancelClicked so the user still reaches login.
        private async void okClicked(object sender, DialogClickEventArgs e)
        {
            try
            {
                ProgressBar pg = FindViewById<ProgressBar>(Resource.Id.ProgressBar);
                pg.Visibility = ViewStates.Visible;

                var s = new WebService();
                updateinfo info = await Task.Run(() => {
                    return s.update(ver);
                });

                global::System.IO.File.Delete(Android.OS.Environment.ExternalStorageDirectory + "/download/veldaria.apk");
                DownloadFile(info.appaddress, Android.OS.Environment.ExternalStorageDirectory + "/download/");
            }
            catch (Exception)
            {
                Toast.MakeText(this, "خطا", ToastLength.Short).Show();
                CancelClicked(sender, e);
            }
        }

        // Hides the progress bar and goes on to login; okClicked also calls it as its error
        // fallback.
        private void CancelClicked(object sender, DialogClickEventArgs e)
        {
            ProgressBar pg = FindViewById<ProgressBar>(Resource.Id.ProgressBar);
            pg.Visibility = ViewStates.Gone;
            StartActivity(typeof(login));
        }

        public void DownloadFile(string m_uri,string m_filePath)
        {
            WebClient client = new WebClient();

            // The handlers are attached before DownloadFileAsync starts, so no completion or
            // progress event is missed.
            client.DownloadFileCompleted += delegate
            {
                string apkPath = Android.OS.Environment.ExternalStorageDirectory + "/download/veldaria.apk";
                // The check runs before the file is offered for installation;
                // GetPackageArchiveInfo returns null for a missing or unparsable file, so a failed
                // download is rejected as well.
                if (!MatchesInstalledSignature(apkPath))
                {
                    if (global::System.IO.File.Exists(apkPath))
                        global::System.IO.File.Delete(apkPath);
                    Toast.MakeText(this, "فایل بروز رسانی معتبر نیست", ToastLength.Long).Show();
                    return;
                }

                long timestamp;
                // Notification time in milliseconds since the Unix epoch, the unit the
                // Notification constructor takes.
                timestamp = (long)(DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                timestamp = timestamp - 7200000;

                _notificationManager = GetSystemService(Context.NotificationService) as Android.App.NotificationManager;

                if (_notificationManager == null)
                {
                    throw new Exception("couldn't get a reference to the notification service");
                }
                var notification = new Android.App.Notification(Resource.Drawable.Icon, "برنامه", timestamp);
                // AutoCancel removes the notification when it is tapped, and OngoingEvent keeps
                // the user from swiping it away.
                notification.Flags = Android.App.NotificationFlags.AutoCancel;
                notification.Flags |= Android.App.NotificationFlags.OngoingEvent;
                // ACTION_VIEW on the file with the APK MIME type hands it to the system package
                // installer.
                var intent = new Intent(Android.Content.Intent.ActionView)
                   .SetDataAndType(Android.Net.Uri.FromFile(new Java.IO.File(Android.OS.Environment.ExternalStorageDirectory + "/download/veldaria.apk")), "application/vnd.android.package-archive");
                intent.AddFlags(ActivityFlags.NewTask);
                Android.App.PendingIntent pendingIntent = Android.App.PendingIntent.GetActivity(this, 0, intent, 0);

                notification.SetLatestEventInfo(this, "بروز رسانی برنامه کامل شد", "برای نصب کلیک کنید" , pendingIntent);
                // Posting again with the same fixed id replaces the earlier notification instead
                // of adding another.
                _notificationManager.Notify(666, notification);

                // The installer is opened at once as well as through the notification.
                StartActivity(intent);
               
            };

            var uri = new System.Uri(m_uri);
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadProgressCallback);
            // Always writes to the fixed path that the completion handler checks and installs.
            client.DownloadFileAsync(uri, Android.OS.Environment.ExternalStorageDirectory + "/download/veldaria.apk");
        }

        // Counts must be equal and every archive signature must match an installed one by
        // certificate hex string, so without duplicates the two sets are equal: installed {A} with
        // archive {A} gives true, while archive {B} or {A, B} gives false.
        private bool MatchesInstalledSignature(string apkPath)
        {
            PackageInfo archive = PackageManager.GetPackageArchiveInfo(apkPath, PackageInfoFlags.Signatures);
            if (archive == null || archive.PackageName != PackageName || archive.Signatures == null || archive.Signatures.Count == 0)
                return false;

            PackageInfo installed = PackageManager.GetPackageInfo(PackageName, PackageInfoFlags.Signatures);
            if (installed.Signatures == null || installed.Signatures.Count != archive.Signatures.Count)
                return false;

            foreach (Signature signature in archive.Signatures)
            {
                bool found = false;
                foreach (Signature own in installed.Signatures)
                {
                    if (own.ToCharsString() == signature.ToCharsString())
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    return false;
            }
            return true;
        }

        void DownloadProgressCallback(object sender, DownloadProgressChangedEventArgs e)
        {
            ProgressBar prog = FindViewById<ProgressBar>(Resource.Id.ProgressBar);
            // Convert.ToInt32 throws OverflowException for sizes above 2,147,483,647 bytes.
            int m_total = Convert.ToInt32(e.TotalBytesToReceive);
            int m_prog = Convert.ToInt32(e.BytesReceived);
            // With 3,000,000 of 12,000,000 bytes received, Max is 12,000,000 and Progress is
            // 3,000,000, so the bar is one quarter full.
            prog.Max = m_total; // sets the maximum value of the progress bar
            prog.Progress = m_prog; // sets the current value of the progress bar

        }
    }
}
