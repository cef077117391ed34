// Stands in for Android (Mono.Android): Android.OS, Android.Net, Android.Runtime, Java.IO and Java.Lang,
// and the namespaces that the app only names in a using.
using AndroidHost;

namespace Android.OS
{
    public class Bundle { }

    public static class Environment
    {
        /// <summary>A folder the host owns (its ExternalStorage setting), holding download/.</summary>
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                // Creates the download subfolder on each read, which Android does not do; the
                // returned path is the host's ExternalStorage setting.
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Host.Current.ExternalStorage, "download"));
                return new Java.IO.File(Host.Current.ExternalStorage);
            }
        }
    }
}

namespace Android.Net
{
    public class NetworkInfo
    {
        public bool IsConnected => Host.Current.NetworkOn;
    }

    public class ConnectivityManager
    {
        public NetworkInfo ActiveNetworkInfo => Host.Current.NetworkOn ? new NetworkInfo() : null;
    }

    public class Uri
    {
        readonly string text;
        readonly System.Uri uri;

        Uri(string uriString)
        {
            text = uriString;
            uri = new System.Uri(uriString);
        }

        public string Scheme => uri.Scheme;
        public string Host => uri.Host;
        public string Path => System.Uri.UnescapeDataString(uri.AbsolutePath);

        /// <summary>
        /// Throws for strings System.Uri rejects, such as relative ones, unlike Android's lenient
        /// Uri.Parse.
        /// </summary>
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file);
        public override string ToString() => text;
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() => Host.Current?.UpdateIdValues();
    }
}

namespace Java.IO
{
    public class File
    {
        readonly string path;
        public File(string path) { this.path = path; }
        public override string ToString() => path;
    }
}

namespace Java.Lang
{
    public static class Thread
    {
        public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);
    }
}

namespace Android.Graphics { internal class Namespace { } }
namespace Android.Graphics.Drawables { internal class Namespace { } }
namespace Android.Media { internal class Namespace { } }
namespace Android.Text { internal class Namespace { } }
namespace Android.Util { internal class Namespace { } }
namespace Android.Support.V4.Content { internal class Namespace { } }
