/*
 * Runs a local HTTP server for the app's update check: /version answers with a build number, and
 * any other path with an APK that the test builds and signs. At module load it sets the
 * environment variables that point the app at the server. It also writes a copy of the device
 * profile whose certificate is the test's own, so the APK signature can match. Each test sets
 * serverBuild and serverApk, starts the app with that profile and fires the alarms so the check
 * runs. It then presses the dialog or Back and reads the output and the top activity. The server
 * thread reads the static fields that the tests write.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Android.App;
using ixnovo;
using ixnovo.Droid;
using StandIn;
using Xamarin.Forms;
using Xunit;
using Device = StandIn.Device;

namespace Tests
{
    /// <summary>
    /// The update job against a local server that serves the build number and the APK.
    /// </summary>
    public class UpdateTests
    {
        /// <summary>
        /// AppCert is written out as the app's certificate in the test profile; ForeignCert signs
        /// APKs that must be refused.
        /// </summary>
        static readonly X509Certificate2 AppCert = MakeCert("app"), ForeignCert = MakeCert("foreign");
        static string serverBuild = "11";
        /// <summary>
        /// Null until Check sets it; the server reads it on each APK request.
        /// </summary>
        static byte[] serverApk;
        static readonly string Profile = Path.Combine(Path.GetTempPath(), "ixnovo-tests", "update.profile");

        /// <summary>Runs before any test, as the URLs are read once, when the app first uses them.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Serve()
        {
            // Port 0 lets the system pick a free port; the listener is stopped again so
            // HttpListener can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var http = new HttpListener();
            http.Prefixes.Add($"http://127.0.0.1:{port}/");
            http.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    var ctx = await http.GetContextAsync();
                    // Only the exact path /version gets the UTF-8 build text; every other path
                    // gets the current APK bytes.
                    var body = ctx.Request.Url.AbsolutePath == "/version" ? System.Text.Encoding.UTF8.GetBytes(serverBuild) : serverApk;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    // Closing the response ends the body, so the client's read completes.
                    ctx.Response.Close();
                }
            });
            Environment.SetEnvironmentVariable("IXNOVO_VERSION_URL", $"http://127.0.0.1:{port}/version");
            Environment.SetEnvironmentVariable("IXNOVO_DOWNLOAD_URL", $"http://127.0.0.1:{port}/app.apk");
            Directory.CreateDirectory(Path.GetDirectoryName(Profile));
            // The copied profile differs only in its certificate line; if that line were absent,
            // Replace would change nothing and the original certificate would stay.
            File.WriteAllText(Profile, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "device.profile"))
                .Replace("certificate=app-cert.pem", "certificate=update-cert.pem"));
            // The PEM goes next to the profile, where the profile names it by file name alone.
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(Profile), "update-cert.pem"), AppCert.ExportCertificatePem());
        }

        static X509Certificate2 MakeCert(string name)
        {
            var request = new CertificateRequest("CN=" + name, RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            // The certificate is valid from yesterday for a year, so a test run near midnight
            // still falls inside it.
            return request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
        }

        /// <summary>An APK: a manifest and a PKCS#7 signature block by the certificate.</summary>
        static byte[] MakeApk(X509Certificate2 cert, int versionCode)
        {
            // A detached signature over three fixed bytes: the app only needs the signer's
            // certificate from the block.
            var signed = new SignedCms(new ContentInfo(new byte[] { 1, 2, 3 }), true);
            signed.ComputeSignature(new CmsSigner(cert));
            using var stream = new MemoryStream();
            // The archive must be disposed before ToArray, so the ZIP directory is written to the
            // stream first.
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                using (var w = new StreamWriter(zip.CreateEntry("AndroidManifest.xml").Open()))
                    w.Write($"<manifest xmlns:android=\"http://schemas.android.com/apk/res/android\" package=\"it.obteren.ixnovo\" android:versionCode=\"{versionCode}\" />");
                using (var s = zip.CreateEntry("META-INF/CERT.RSA").Open())
                    s.Write(signed.Encode());
            }
            return stream.ToArray();
        }

        /// <summary>
        /// The host folder that backs the device's Download directory, where the app saves the APK.
        /// </summary>
        static string Downloads => Device.HostPath("/storage/emulated/0/Download");

        /// <summary>Starts the app; the hourly alarm fires and the server offers the build.</summary>
        static string Check(string build, X509Certificate2 apkCert = null)
        {
            serverBuild = build;
            // The APK always carries versionCode 11; only the build number served on /version
            // changes between tests.
            serverApk = MakeApk(apkCert ?? AppCert, 11);
            TestDevice.Start(Profile);
            Host.Alarms();
            return TestDevice.Output.ToString();
        }

        [Fact]
        public void OnlyANewerServerBuildOpensShowNote()
        {
            // Each Check starts the app again, so each output is new: "11" opens the notice, while
            // "10" and the non-numeric "nuova" open nothing.
            Assert.Contains("dialog: Avviso", Check("11"));
            Assert.IsType<ShowNote>(Device.Top);
            Assert.DoesNotContain("ShowNote", Check("10"));
            Assert.DoesNotContain("ShowNote", Check("nuova"));
        }

        [Fact]
        public void OkWithMatchingSignatureStartsTheInstaller()
        {
            Check("11");
            Host.Dialog(true);
            // The installer receives the APK through the file provider's content URI, not a file
            // path.
            Assert.Contains("activity started: package installer content://it.obteren.ixnovo.fileprovider/download/it.obteren.ixnovo.apk", TestDevice.Output.ToString());
        }

        [Fact]
        public void ForeignSignatureIsRefused()
        {
            Check("11", ForeignCert);
            Host.Dialog(true);
            var output = TestDevice.Output.ToString();
            // With a signer other than the app's certificate, the update stops at an error toast
            // and the installer never starts.
            Assert.Contains("toast: Errore durante l'aggiornamento", output);
            Assert.DoesNotContain("package installer", output);
        }

        [Fact]
        public void SecondUpdateReplacesTheEarlierApk()
        {
            Check("11");
            Directory.CreateDirectory(Downloads);
            // An older APK, versionCode 9, already sits under the target name; the download must
            // overwrite it and not save a "-1" copy.
            File.WriteAllBytes(Path.Combine(Downloads, "it.obteren.ixnovo.apk"), MakeApk(AppCert, 9));
            Host.Dialog(true);
            Assert.Contains("package installer content://it.obteren.ixnovo.fileprovider/download/it.obteren.ixnovo.apk", TestDevice.Output.ToString());
            Assert.Equal(serverApk, File.ReadAllBytes(Path.Combine(Downloads, "it.obteren.ixnovo.apk")));
            Assert.False(File.Exists(Path.Combine(Downloads, "it.obteren.ixnovo-1.apk")));
        }

        [Fact]
        public void RootedDeviceInstallsWithPm()
        {
            Check("11");
            Directory.CreateDirectory(Device.HostPath("/system/bin"));
            // An empty su file makes the device count as rooted, so the update installs through pm
            // and the installed version becomes 11.
            File.WriteAllText(Device.HostPath("/system/bin/su"), "");
            Host.Dialog(true);
            var output = TestDevice.Output.ToString();
            Assert.Contains("su: pm install -r /storage/emulated/0/Download/it.obteren.ixnovo.apk", output);
            Assert.Equal(11, Device.InstalledVersionCode);
        }

        [Fact]
        public void CancelOrBackFinishesShowNote()
        {
            Check("11");
            // Cancel and, after a new check, Back both close ShowNote and leave MainActivity on
            // top.
            Host.Dialog(false);
            Assert.IsType<MainActivity>(Device.Top);
            Check("11");
            Host.Back();
            Assert.IsType<MainActivity>(Device.Top);
        }

        [Fact]
        public void BootSetsTheAlarmAgainOnceEnabled()
        {
            // With the profile cleared and the app never started, a reboot sets no alarm; after
            // the app has started once, a reboot sets the hourly alarm again.
            Environment.SetEnvironmentVariable("IXNOVO_DEVICE_PROFILE", null);
            Device.PowerOn();
            Host.Boot();
            Assert.Empty(AlarmManager.Alarms);

            TestDevice.Start();
            Host.Boot();
            Assert.Single(AlarmManager.Alarms);
        }

        [Fact]
        public void CheckOnDemandOpensShowNote()
        {
            Check("11");
            Host.Dialog(false);
            // The on-demand check opens ShowNote only once the alarms are fired and the pending
            // work runs.
            DependencyService.Get<ILaunchUpdateCheck>().CheckForAppUpdate();
            Host.Alarms();
            Assert.IsType<ShowNote>(Device.Top);
        }
    }
}
