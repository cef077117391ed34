// Stands in for the club's web service (server): answers the app's SOAP 1.1 calls on 127.0.0.1 with
// HttpListener, and serves the update's apk files from a folder it is given.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;

namespace ClubService
{
    public class Server
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Tempuri = "http://tempuri.org/";
        readonly HttpListener listener = new HttpListener();
        readonly string apkFolder;
        public readonly Club Club;
        public readonly string Address;

        /// <summary>Usage: ClubService.exe PORT [APK_FOLDER] [SEED_FILE]</summary>
        public static void Main(string[] args)
        {
            var here = AppDomain.CurrentDomain.BaseDirectory;
            var settings = ConfigurationManager.AppSettings;
            var server = new Server(int.Parse(args[0]), args.Length > 1 ? args[1] : here, args.Length > 2 ? args[2] : Path.Combine(here, "seed.xml"),
                settings["appversion"], settings["appname"], settings["appaddress"]);
            server.Start();
            Console.WriteLine("club service on " + server.Address + "WebService.asmx");
            Thread.Sleep(Timeout.Infinite);
        }

        public Server(int port, string apkFolder, string seedFile, string appVersion, string appName, string appAddress)
        {
            Address = "http://127.0.0.1:" + port + "/";
            this.apkFolder = apkFolder;
            Club = new Club(seedFile) { AppVersion = appVersion, AppName = appName, AppAddress = appAddress.Contains("://") ? appAddress : Address + appAddress };
            listener.Prefixes.Add(Address);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Handle(context));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Close();

        void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                if (context.Request.HttpMethod == "GET")
                {
                    var file = Path.Combine(apkFolder, Path.GetFileName(context.Request.Url.AbsolutePath));
                    if (!File.Exists(file)) { response.StatusCode = 404; return; }
                    response.ContentType = "application/vnd.android.package-archive";
                    var bytes = File.ReadAllBytes(file);
                    response.ContentLength64 = bytes.Length;
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                    return;
                }
                var call = XDocument.Load(context.Request.InputStream).Descendants(Soap + "Body").Single().Elements().First();
                var method = call.Name.LocalName;
                var result = Club.Call(method, name => (string)call.Element(Tempuri + name) ?? "");
                Write(response, 200, new XElement(Tempuri + (method + "Response"),
                    new XElement(Tempuri + (method + "Result"), result.Select(f => new XElement(Tempuri + f.Key, f.Value)))));
            }
            catch (Exception e)
            {
                Write(response, 500, new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message)));
            }
            finally
            {
                response.Close();
            }
        }

        static void Write(HttpListenerResponse response, int status, XElement body)
        {
            var envelope = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body)));
            var bytes = new System.Text.UTF8Encoding(false).GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            response.StatusCode = status;
            response.ContentType = "text/xml; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
