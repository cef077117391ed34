// Stands in for Android: the host that runs the app's activities on one UI thread, reads its
// resources, and shows on a console what the app did. It renders nothing.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    /// <summary>
    /// The UI thread: runs posted work in order on one thread and counts what is still to come, the
    /// queued work and the operations that async void methods and WebClient report.
    /// </summary>
    public class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        int pending;
        public Action<Exception> Crashed;

        public UiThread()
        {
            thread = new Thread(() =>
            {
                SetSynchronizationContext(this);
                foreach (var work in queue.GetConsumingEnumerable())
                {
                    // An exception from posted work is reported through Crashed and the loop goes
                    // on, whereas an unhandled exception on Android's main thread ends the app.
                    try { work(); }
                    catch (Exception e) { Crashed?.Invoke(e); }
                    finally { Interlocked.Decrement(ref pending); }
                }
            }) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            Interlocked.Increment(ref pending);
            queue.Add(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            // Unlike the base SynchronizationContext, which runs a sent callback on the calling
            // thread, this runs it on the UI thread and rethrows its exception to the caller.
            if (Thread.CurrentThread == thread) { d(state); return; }
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(s => { try { d(s); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } finally { done.Set(); } }, state);
                done.Wait();
            }
            error?.Throw();
        }

        public override void OperationStarted() => Interlocked.Increment(ref pending);
        public override void OperationCompleted() => Interlocked.Decrement(ref pending);
        /// <summary>
        /// Returns this same context, where the base class makes a new one.
        /// </summary>
        public override SynchronizationContext CreateCopy() => this;

        public bool WaitIdle(TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (Volatile.Read(ref pending) > 0)
            {
                if (DateTime.UtcNow > end) return false;
                Thread.Sleep(10);
            }
            return true;
        }
    }

    /// <summary>
    /// The device: the app's activities, dialogs and resources, the host's settings (network,
    /// camera image, external storage, signing certificate), and the console commands.
    /// </summary>
    public class Host
    {
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        public static Host Current { get; private set; }
        public readonly Assembly App;
        public readonly UiThread Ui = new UiThread();
        public readonly List<Activity> Activities = new List<Activity>();
        public readonly List<Dialog> Dialogs = new List<Dialog>();
        public bool NetworkOn = true;
        public string CameraImage;
        public string ExternalStorage = System.Environment.GetEnvironmentVariable("ANDROID_EXTERNAL_STORAGE") ?? Path.Combine(Path.GetTempPath(), "android-sdcard");
        public string SigningCertificate = System.Environment.GetEnvironmentVariable("ANDROID_SIGNING_CERTIFICATE");
        readonly string root;
        readonly Type resource;
        readonly StringBuilder output = new StringBuilder();
        Dictionary<string, string> strings;
        bool idsUpdated;

        public Host(Assembly app)
        {
            App = app;
            root = Path.GetDirectoryName(app.Location);
            resource = app.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
            Ui.Crashed = e => Print("crash: " + e.GetType().Name + ": " + e.Message);
            Current = this;
        }

        public Activity Top => Activities.LastOrDefault();
        public string PackageName => (string)XDocument.Load(Path.Combine(root, "Properties", "AndroidManifest.xml")).Root.Attribute("package");

        public static int Main(string[] args)
        {
            Console.OutputEncoding = Console.InputEncoding = new UTF8Encoding(false);
            var host = new Host(Assembly.LoadFrom(args[0]));
            Console.Write(host.Start());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                if (line.Trim() != "") Console.Write(host.Execute(line));
            return 0;
        }

        /// <summary>Starts the app from the activity marked MainLauncher.</summary>
        public string Start()
        {
            return Do(() =>
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
                Launch(App.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true), null);
            });
        }

        /// <summary>Runs one console command on the UI thread, waits until the app is idle and returns what it showed.</summary>
        public string Execute(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 2);
            return Do(() => Run(parts[0], parts.Length > 1 ? parts[1] : ""));
        }

        string Do(Action action)
        {
            lock (output) output.Clear();
            try { Ui.Send(_ => action(), null); }
            catch (Exception e) { Print("error: " + e.GetBaseException().Message); }
            if (!Ui.WaitIdle(TimeSpan.FromSeconds(60))) Print("busy");
            lock (output) return output.ToString();
        }

        void Run(string command, string rest)
        {
            var args = rest.Split(new[] { ' ' }, 2);
            switch (command)
            {
                case "screen": Screen(); break;
                case "type": Find<TextView>(args[0]).Text = args.Length > 1 ? args[1] : ""; break;
                case "click": Find<View>(args[0]).PerformClick(); break;
                case "item": Find<ListView>(args[0]).PerformItemClick(int.Parse(args[1])); break;
                case "option": Running.SelectOption(IdOf("Id", rest)); break;
                case "dialog":
                    var dialog = Dialogs.LastOrDefault(d => d.Owner == Running) as AlertDialog ?? throw new InvalidOperationException("no dialog is open");
                    dialog.Click(rest == "positive");
                    break;
                case "back": Running.OnBackPressed(); break;
                case "camera": CameraImage = rest; break;
                case "network": NetworkOn = rest == "on"; break;
                case "open": StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(rest))); break;
                case "start":
                    var type = App.GetTypes().FirstOrDefault(t => t.Name == args[0] && typeof(Activity).IsAssignableFrom(t)) ?? throw new ArgumentException("no activity " + args[0]);
                    var intent = new Intent(null, type);
                    foreach (var pair in args.Skip(1).SelectMany(a => a.Split(' ')).Where(a => a.Contains("=")))
                        intent.PutExtra(pair.Substring(0, pair.IndexOf('=')), pair.Substring(pair.IndexOf('=') + 1));
                    StartActivity(intent);
                    break;
                default: throw new ArgumentException("unknown command: " + command);
            }
        }

        Activity Running => Top ?? throw new InvalidOperationException("the app is closed");

        T Find<T>(string name) where T : View
        {
            int id = IdOf("Id", name);
            var view = Dialogs.Where(d => d.Owner == Running).Reverse().Select(d => d.View?.Find(id)).FirstOrDefault(v => v != null) ?? Running.Content?.Find(id);
            return (T)(view ?? throw new InvalidOperationException("no view " + name + " on the screen"));
        }

        void Screen()
        {
            Print("activity: " + Running.GetType().Name);
            foreach (var view in Running.Content?.All() ?? Enumerable.Empty<View>())
                if (view.Id != 0) Print("  " + NameOf("Id", view.Id) + " " + view.GetType().Name + view.Describe());
            foreach (var dialog in Dialogs.Where(d => d.Owner == Running))
                Print("dialog: " + dialog.Describe());
        }

        public void Print(string line)
        {
            lock (output) output.AppendLine(line);
        }

        // Activities and intents

        public void StartActivity(Intent intent)
        {
            if (intent.Component != null) { Launch(intent.Component, intent); return; }
            // An apk is not installed here; its path is only printed.
            if (intent.Type == "application/vnd.android.package-archive") { Print("install: " + intent.Data.Path); return; }
            // When no activity's filter matches, the URI is printed as if a browser opened it,
            // rather than being handed to another app.
            var target = App.GetTypes().FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Matches(intent)));
            if (target != null) Launch(target, intent);
            else Print("browser: " + intent.Data);
        }

        void Launch(Type type, Intent intent)
        {
            Ui.Post(_ =>
            {
                var left = Top;
                var activity = (Activity)Activator.CreateInstance(type);
                activity.Intent = intent ?? new Intent(null, type);
                Activities.Add(activity);
                if (left != null && left.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) Remove(left);
                Print("activity: " + type.Name);
                activity.Create();
            }, null);
        }

        public void Finish(Activity activity)
        {
            bool wasTop = activity == Top;
            if (!Remove(activity)) return;
            if (Activities.Count == 0) Print("closed");
            else if (wasTop) Print("activity: " + Top.GetType().Name);
        }

        public void FinishAffinity()
        {
            Activities.Clear();
            Dialogs.Clear();
            Print("closed");
        }

        bool Remove(Activity activity)
        {
            Dialogs.RemoveAll(d => d.Owner == activity);
            return Activities.Remove(activity);
        }

        public void Show(Dialog dialog)
        {
            if (!Dialogs.Contains(dialog)) Dialogs.Add(dialog);
            Print("dialog: " + dialog.Describe());
        }

        // Resources: names from the app's Resource class, files from its Resources folder

        public void UpdateIdValues()
        {
            if (idsUpdated) return;
            idsUpdated = true;
            resource.GetMethod("UpdateIdValues")?.Invoke(null, null);
        }

        public string NameOf(string kind, int id) =>
            resource.GetNestedType(kind)?.GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id)?.Name
            ?? throw new InvalidOperationException($"no {kind} resource with id {id}");

        public int IdOf(string kind, string name)
        {
            var field = resource.GetNestedType(kind)?.GetField(name);
            if (field == null || !field.IsLiteral) throw new InvalidOperationException($"no {kind} resource named {name}");
            return (int)field.GetRawConstantValue();
        }

        public string ResourceFile(string folder, string name)
        {
            var dir = Path.Combine(root, "Resources", folder);
            return (Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null)
                ?? throw new FileNotFoundException($"no resource file {folder}/{name}");
        }

        public string GetString(int id)
        {
            if (strings == null)
                strings = XDocument.Load(ResourceFile("values", "Strings")).Root.Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
            var name = NameOf("String", id);
            return strings.TryGetValue(name, out var text) ? text : throw new InvalidOperationException("no string " + name + " in Strings.xml");
        }

        public View Inflate(int layout) => Build(XDocument.Load(ResourceFile("layout", NameOf("Layout", layout))).Root);

        View Build(XElement element)
        {
            var name = element.Name.LocalName.Split('.').Last();
            // Only LinearLayout and ScrollView become plain view groups; any other name without a
            // View class of the same name throws.
            var type = name == "LinearLayout" || name == "ScrollView" ? typeof(ViewGroup)
                : typeof(View).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(View).IsAssignableFrom(t))
                ?? throw new InvalidOperationException("no view type " + element.Name);
            var view = (View)Activator.CreateInstance(type);
            var id = (string)element.Attribute(A + "id");
            if (id != null) view.Id = IdOf("Id", id.Substring(id.IndexOf('/') + 1));
            var text = (string)element.Attribute(A + "text");
            // Only the id, text, checked and visibility attributes are read; sizes, margins and
            // all other attributes are ignored.
            if (text != null && view is TextView textView)
                textView.Text = text.StartsWith("@string/") ? GetString(IdOf("String", text.Substring(8))) : text;
            if (view is CheckBox checkBox) checkBox.Checked = (string)element.Attribute(A + "checked") == "true";
            var visibility = (string)element.Attribute(A + "visibility");
            if (visibility != null) view.Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), visibility, true);
            foreach (var child in element.Elements())
                ((ViewGroup)view).Children.Add(Build(child));
            return view;
        }

        internal void InflateMenu(int menuRes, Menu menu)
        {
            foreach (var item in XDocument.Load(ResourceFile("menu", NameOf("Menu", menuRes))).Root.Elements("item"))
            {
                var id = (string)item.Attribute(A + "id");
                menu.Items.Add(IdOf("Id", id.Substring(id.IndexOf('/') + 1)));
            }
        }
    }
}
