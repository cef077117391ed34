// Stands in for Android (Mono.Android): Android.Content and its Res and PM namespaces.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.Views.InputMethods;
using AndroidHost;

namespace Android.Content
{
    public class Context
    {
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";

        public Resources Resources { get; } = new Resources();
        public PackageManager PackageManager { get; } = new PackageManager();
        public string PackageName => Host.Current.PackageName;

        public object GetSystemService(string name)
        {
            switch (name)
            {
                case ConnectivityService: return new ConnectivityManager();
                case InputMethodService: return new InputMethodManager();
                case NotificationService: return new NotificationManager();
                // Only these three services are known here, and any other name gives null, though
                // Android returns a manager for many more.
                default: return null;
            }
        }

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public void StartActivity(Intent intent) => Host.Current.StartActivity(intent);
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, System.Type type) { Component = type; }

        public string Action { get; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public System.Type Component { get; }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        /// <summary>
        /// The flags are ignored here, unlike Android, which adds them to the intent.
        /// </summary>
        public Intent AddFlags(ActivityFlags flags) => this;

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => extras.TryGetValue(name, out var value) ? value : null;
    }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000 }

    public class DialogClickEventArgs : EventArgs { }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public string GetString(int id) => Host.Current.GetString(id);
    }

    public class Configuration { }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }

    [Flags]
    public enum PackageInfoFlags { Signatures = 64 }

    public class Signature
    {
        readonly byte[] bytes;
        public Signature(byte[] signature) { bytes = signature; }
        public string ToCharsString() => string.Concat(bytes.Select(b => b.ToString("x2")));
    }

    public class PackageInfo
    {
        public string PackageName { get; set; }
        public IList<Signature> Signatures { get; set; }
    }

    public class PackageManager
    {
        /// <summary>The installed app: its package from the manifest, its signature the certificate file the host is given.</summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // Any package name gets a result here, while Android throws NameNotFoundException for
            // a package that isn't installed; the flags are ignored.
            var certificate = Host.Current.SigningCertificate;
            return new PackageInfo
            {
                PackageName = packageName,
                Signatures = certificate == null ? new List<Signature>() : new List<Signature> { new Signature(File.ReadAllBytes(certificate)) }
            };
        }

        /// <summary>Reads an apk as a zip: the package from its AndroidManifest.xml, a signature for each META-INF certificate.</summary>
        public PackageInfo GetPackageArchiveInfo(string archiveFilePath, PackageInfoFlags flags)
        {
            try
            {
                using (var zip = new ZipArchive(File.OpenRead(archiveFilePath)))
                {
                    var manifest = zip.GetEntry("AndroidManifest.xml");
                    if (manifest == null) return null;
                    // Reads the manifest as text XML and takes each certificate file's raw bytes
                    // as a signature, whereas Android parses the apk's compiled binary manifest.
                    using (var stream = manifest.Open())
                        return new PackageInfo
                        {
                            PackageName = (string)XDocument.Load(stream).Root.Attribute("package"),
                            Signatures = zip.Entries.Where(e => Regex.IsMatch(e.FullName, @"^META-INF/[^/]+\.(RSA|DSA|EC)$")).Select(Read).ToList()
                        };
                }
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is XmlException)
            {
                return null;
            }
        }

        static Signature Read(ZipArchiveEntry entry)
        {
            using (var stream = entry.Open())
            using (var bytes = new MemoryStream())
            {
                stream.CopyTo(bytes);
                return new Signature(bytes.ToArray());
            }
        }
    }
}
