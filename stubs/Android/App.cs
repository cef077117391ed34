// Stands in for Android (Mono.Android): the Android.App types that the app uses.
using System;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using AndroidHost;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool NoHistory { get; set; }
        public bool MainLauncher { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPathPrefix { get; set; }

        /// <summary>
        /// Categories are not checked here, while Android also requires every category of the
        /// intent to be in the filter; an intent without data never matches here.
        /// </summary>
        internal bool Matches(Intent intent) =>
            Actions.Contains(intent.Action) && intent.Data != null
            && (DataScheme == null || DataScheme == intent.Data.Scheme)
            && (DataHost == null || DataHost == intent.Data.Host)
            && (DataPathPrefix == null || intent.Data.Path.StartsWith(DataPathPrefix));
    }

    public class Application : Context
    {
        internal static readonly Application Instance = new Application();
    }

    public class Activity : Context
    {
        internal View Content;
        Menu menu;

        public Intent Intent { get; set; }
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public MenuInflater MenuInflater => new MenuInflater();
        public ActionBar ActionBar { get; } = new ActionBar();
        public Application Application => Application.Instance;
        /// <summary>
        /// Always null here, while Android returns the view that has focus.
        /// </summary>
        public View CurrentFocus => null;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnBackPressed() => Finish();

        public void SetContentView(int layoutResID) => Content = Host.Current.Inflate(layoutResID);
        public T FindViewById<T>(int id) where T : View => Content.FindViewById<T>(id);
        public void Finish() => Host.Current.Finish(this);
        public void FinishAffinity() => Host.Current.FinishAffinity();

        internal void Create()
        {
            OnCreate(null);
            if (!Host.Current.Activities.Contains(this)) return;
            OnPostCreate(null);
            menu = new Menu();
            OnCreateOptionsMenu(menu);
        }

        internal void SelectOption(int id)
        {
            if (menu == null || !menu.Items.Contains(id)) throw new InvalidOperationException("no such item in the options menu");
            OnOptionsItemSelected(new MenuItem(id));
        }
    }

    public class ActionBar
    {
        public string Title { get; set; }
        /// <summary>
        /// These three do nothing here; on Android they change what the action bar shows.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
        public void SetHomeButtonEnabled(bool enabled) { }
        public void SetDisplayShowTitleEnabled(bool showTitle) { }
    }

    public class Dialog
    {
        internal Context Owner;
        internal View View;
        public bool IsShowing { get; private set; }

        public void Show()
        {
            IsShowing = true;
            Host.Current.Show(this);
        }

        public void Dismiss()
        {
            IsShowing = false;
            Host.Current.Dialogs.Remove(this);
        }

        internal virtual string Describe() => string.Join(" | ", View?.Texts() ?? Enumerable.Empty<string>());
    }

    public class AlertDialog : Dialog
    {
        string positive, negative;
        EventHandler<DialogClickEventArgs> onPositive, onNegative;

        internal override string Describe() =>
            base.Describe() + (positive != null ? " [" + positive + "]" : "") + (negative != null ? " [" + negative + "]" : "");

        internal void Click(bool isPositive)
        {
            if ((isPositive ? positive : negative) == null) throw new InvalidOperationException("the dialog has no such button");
            Dismiss();
            (isPositive ? onPositive : onNegative)?.Invoke(this, new DialogClickEventArgs());
        }

        public class Builder
        {
            readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context) { dialog.Owner = context; }

            public Builder SetView(View view) { dialog.View = view; return this; }
            /// <summary>
            /// The flag is ignored here, whereas Android uses it to decide whether back or an
            /// outside touch may cancel the dialog.
            /// </summary>
            public Builder SetCancelable(bool cancelable) => this;

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.positive = text;
                dialog.onPositive = handler;
                return this;
            }

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(dialog.Owner.Resources.GetString(textId), handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.negative = text;
                dialog.onNegative = handler;
                return this;
            }

            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(dialog.Owner.Resources.GetString(textId), handler);

            public AlertDialog Create() => dialog;

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }

    [Flags]
    public enum NotificationFlags { OngoingEvent = 2, AutoCancel = 16 }

    public class Notification
    {
        internal string Title, Text;

        /// <summary>
        /// Icon, ticker text and time are dropped here.
        /// </summary>
        public Notification(int icon, string tickerText, long when) { }

        public NotificationFlags Flags { get; set; }

        public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent)
        {
            Title = contentTitle;
            Text = contentText;
        }
    }

    public class NotificationManager
    {
        /// <summary>
        /// Writes a console line instead of posting a notification, and the id is ignored.
        /// </summary>
        public void Notify(int id, Notification notification) => Host.Current.Print("notification: " + notification.Title + ": " + notification.Text);
    }

    public class PendingIntent
    {
        /// <summary>
        /// Every argument is ignored here, and the result carries no intent, unlike Android's.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, int flags) => new PendingIntent();
    }
}
