using System;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using AndroidHost;
using ClubService;
using ZXing;

namespace VeldaRia.Tests
{
    /// <summary>
    /// One run of the app as the README's start makes it: a fresh club service replacement on
    /// 127.0.0.1, the app's WebService pointed at it, and the Android host stand-in, with an empty
    /// local store.
    /// </summary>
    public sealed class AppRun : IDisposable
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "veldaria-run-" + Guid.NewGuid().ToString("N"));
        public static readonly string Certificate = Path.Combine(Folder, "release.cert");
        public readonly Server Server;
        public readonly Host Host;

        public AppRun(string appName = "VeldaRia", string appVersion = "1.0.1.5")
        {
            var personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Directory.CreateDirectory(personal);
            File.Delete(Path.Combine(personal, "veldaria.db3"));
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Certificate, "release certificate");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var here = AppDomain.CurrentDomain.BaseDirectory;
            Server = new Server(port, Folder, Path.Combine(here, "seed.xml"), appVersion, appName, "veldaria.apk");
            Server.Start();
            Environment.SetEnvironmentVariable("VELDARIA_WEBSERVICE_URL", Server.Address + "WebService.asmx");
            Host = new Host(typeof(SplashScreen).Assembly) { ExternalStorage = Path.Combine(Folder, "sdcard"), SigningCertificate = Certificate };
        }

        public Club Club => Server.Club;

        public string Start() => Host.Start();

        /// <summary>Runs host commands, one a line, and returns all that the app showed.</summary>
        public string Do(params string[] commands) => string.Concat(commands.Select(Host.Execute));

        /// <summary>Starts the app and logs in as the seed's merchant shop, ending on the dashboard.</summary>
        public string Login(bool remember = false)
        {
            Start();
            return Do("type txtuser shop", "type txtpass 1234", remember ? "click chbremember" : "screen", "click btnlogin");
        }

        /// <summary>The line that `screen` shows for one view.</summary>
        public string Field(string id) =>
            Do("screen").Split('\n').Select(l => l.Trim()).First(l => l.StartsWith(id + " "));

        /// <summary>A CODE_128 image of the text, as the camera would see it.</summary>
        public static string Barcode(string text)
        {
            var path = Path.Combine(Folder, text + ".png");
            using (var bitmap = new BarcodeWriter { Format = BarcodeFormat.CODE_128, Options = { Width = 400, Height = 120 } }.Write(text))
                bitmap.Save(path, ImageFormat.Png);
            return path;
        }

        /// <summary>An apk in the service's folder: a zip with the manifest's package and a signing certificate.</summary>
        public void Apk(string package, string certificate)
        {
            var path = Path.Combine(Folder, "veldaria.apk");
            File.Delete(path);
            using (var zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(zip.CreateEntry("AndroidManifest.xml").Open()))
                    writer.Write("<manifest package=\"" + package + "\" />");
                using (var writer = new StreamWriter(zip.CreateEntry("META-INF/CERT.RSA").Open()))
                    writer.Write(certificate);
            }
        }

        public void Dispose() => Server.Stop();
    }
}
