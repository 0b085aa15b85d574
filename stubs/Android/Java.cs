// Stand-in for Mono.Android's Java.IO, Java.Lang and Java.Net, and for AndroidX.Core.Content's
// FileProvider: absolute device paths map into the device folder (StandIn.Device.Root).
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using StandIn;

namespace Java.IO
{
    public class IOException : Exception
    {
        public IOException(string message) : base(message) { }
    }

    public class File
    {
        /// <summary>The path as given; a relative one is taken from "/", the process's directory.</summary>
        public string Path { get; }

        public File(string path) { Path = path; }

        public string AbsolutePath => Path.StartsWith("/") ? Path : "/" + Path;

        public bool Exists() => System.IO.File.Exists(Device.HostPath(AbsolutePath)) || Directory.Exists(Device.HostPath(AbsolutePath));

        public bool Delete()
        {
            if (!System.IO.File.Exists(Device.HostPath(AbsolutePath))) return false;
            System.IO.File.Delete(Device.HostPath(AbsolutePath));
            return true;
        }

        public override string ToString() => Path;
    }

    public class BufferedInputStream : IDisposable
    {
        readonly Stream stream;

        public BufferedInputStream(Stream stream) { this.stream = stream; }

        /// <summary>-1 at the end of the stream.</summary>
        public int Read(byte[] buffer, int offset, int length)
        {
            int n = stream.Read(buffer, offset, length);
            return n == 0 ? -1 : n;
        }

        public void Dispose() => stream.Dispose();
    }

    public class FileOutputStream : IDisposable
    {
        readonly FileStream stream;

        public FileOutputStream(File file) { stream = System.IO.File.Create(Device.HostPath(file.AbsolutePath)); }

        public void Write(byte[] buffer, int offset, int length) => stream.Write(buffer, offset, length);

        public void Close() => stream.Dispose();

        public void Dispose() => stream.Dispose();
    }
}

namespace Java.Net
{
    public class URL
    {
        readonly string spec;

        public URL(string spec) { this.spec = spec; }

        public Stream OpenStream() => new System.Net.Http.HttpClient().GetStreamAsync(spec).GetAwaiter().GetResult();
    }
}

namespace Java.Lang
{
    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public class Class
    {
        /// <summary>The class's name as its component is declared.</summary>
        public string Name { get; private set; }

        public static Class FromType(Type type) => new Class { Name = type.FullName };
    }

    public class Process
    {
        public int ExitValue { get; internal set; }

        public int WaitFor() => ExitValue;
    }

    public class Runtime
    {
        public static Runtime GetRuntime() => new Runtime();

        /// <summary>Runs a program of the device. The one this app runs is su -c "pm install -r PATH",
        /// which installs that archive; su must be in the device's /system/bin or /system/xbin.</summary>
        public Process Exec(string[] progArray)
        {
            var su = new[] { "/system/bin/su", "/system/xbin/su" }.FirstOrDefault(p => new Java.IO.File(p).Exists());
            if (progArray[0] != "su" || su == null)
                throw new Java.IO.IOException($"Cannot run program \"{progArray[0]}\": error=2, No such file or directory");
            var command = progArray.Length == 3 && progArray[1] == "-c" ? progArray[2] : "";
            Device.Print($"su: {command}");
            const string install = "pm install -r ";
            var ok = command.StartsWith(install) && Android.Content.PM.PackageManager.Install(command.Substring(install.Length));
            return new Process { ExitValue = ok ? 0 : 1 };
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class FileProvider
    {
        /// <summary>A content URI for a file under one of the paths that the provider's meta-data
        /// names, for an authority that the manifest declares.</summary>
        public static Android.Net.Uri GetUriForFile(Android.Content.Context context, string authority, Java.IO.File file)
        {
            var provider = Device.Manifest.Descendants("provider").FirstOrDefault(p => (string)p.Attribute(Device.AndroidNs + "authorities") == authority)
                ?? throw new ArgumentException($"Couldn't find meta-data for provider with authority {authority}");
            var meta = (string)provider.Element("meta-data").Attribute(Device.AndroidNs + "resource");
            var paths = XElement.Load(Device.Resource("xml", meta.Substring(meta.IndexOf('/') + 1)));
            var filePath = System.IO.Path.GetFullPath(file.AbsolutePath);
            foreach (var p in paths.Elements())
            {
                var root = p.Name.LocalName == "external-path" ? "/storage/emulated/0/" : null;
                if (root == null) continue;
                var dir = System.IO.Path.GetFullPath(root + (string)p.Attribute("path")).TrimEnd('/') + "/";
                if (filePath.StartsWith(dir))
                    return Android.Net.Uri.Parse($"content://{authority}/{(string)p.Attribute("name")}/{filePath.Substring(dir.Length)}");
            }
            throw new ArgumentException($"Failed to find configured root that contains {filePath}");
        }
    }
}
