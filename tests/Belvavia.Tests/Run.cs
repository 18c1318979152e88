/*
 * Starts the built stub projects under dotnet, each as a child process, and collects their
 * standard output lines so tests can poll that output until a condition holds. Phone drives the
 * phone project by writing commands to its standard input and splitting its output into screens
 * ended by "--". Backend starts the server project on a port and waits for its startup line.
 * Dispose kills each process tree.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;

namespace Belvavia.Tests
{
    /// <summary>
    /// Runs the built phone and backend stand-in as stubs/start does, each in its own process.
    /// </summary>
    public abstract class Run : IDisposable
    {
        public static readonly string Root = FindRoot(AppContext.BaseDirectory);
        /// <summary>
        /// The parent of the test's base directory names the build configuration, so the stub dll
        /// is taken from the same configuration folder the tests were built in.
        /// </summary>
        private static readonly string Configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
        protected readonly Process Process;
        protected readonly List<string> Lines = new List<string>();

        protected Run(string project, string arguments, int? proxyPort = null)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(Root, "stubs", project, "bin", Configuration, "net10.0", project + ".dll") + " " + arguments)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // Phone passes a backend's port here, so its HTTP traffic goes to that backend;
            // Backend passes none and gets an unused port.
            start.Environment["http_proxy"] = "http://127.0.0.1:" + (proxyPort ?? FreePort());
            Process = Process.Start(start);
            // Lines is filled on the output-reading thread, so every reader locks it too; a null
            // Data marks end of stream and is skipped.
            Process.OutputDataReceived += (sender, e) => { lock (Lines) if (e.Data != null) Lines.Add(e.Data); };
            // Standard error is read and discarded so a full error pipe cannot block the child.
            Process.ErrorDataReceived += (sender, e) => { };
            Process.BeginOutputReadLine();
            Process.BeginErrorReadLine();
        }

        public string Output
        {
            get { lock (Lines) return string.Join("\n", Lines); }
        }

        protected void WaitFor(Func<bool> condition)
        {
            // Polls every 50 ms for up to 60 s; the timeout message carries all output so far.
            for (var until = DateTime.Now.AddSeconds(60); !condition(); Thread.Sleep(50))
                if (DateTime.Now > until)
                    throw new TimeoutException(Output);
        }

        public static int FreePort()
        {
            // Port 0 lets the system choose a free port; stopping the listener frees it again
            // without reserving it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "belvavia-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The bundled exhibition data, to change for a test's own backend data.
        /// </summary>
        public static JsonNode BundledData()
        {
            // The app's bundled dictionary.txt asset is parsed as JSON, ready to edit and hand to
            // Backend.With.
            return JsonNode.Parse(File.ReadAllText(Path.Combine(Root, "src", "Belvavia", "Droid", "Assets", "dictionary.txt")));
        }

        private static string FindRoot(string folder)
        {
            // Walks up parent folders until one holds Belvavia.sln; trimming the trailing '/'
            // makes GetDirectoryName go up a level instead of returning the same folder.
            return File.Exists(Path.Combine(folder, "Belvavia.sln")) ? folder : FindRoot(Path.GetDirectoryName(folder.TrimEnd('/')));
        }

        public void Dispose()
        {
            // Kill(true) ends the whole process tree; WaitForExit makes sure it is gone before the
            // test moves on.
            if (!Process.HasExited)
                Process.Kill(true);
            Process.WaitForExit();
        }
    }

    public class Phone : Run
    {
        public const string Uuid = "E2C56DB5-DFFB-48D2-B060-D0F5A71096E0";

        /// <summary>
        /// Without a device a fresh temp folder is used; passing an earlier Phone's Device starts
        /// the phone project on that same folder.
        /// </summary>
        public Phone(string device = null, int? backendPort = null) : this(backendPort, device ?? NewFolder())
        {
        }

        private Phone(int? backendPort, string device) : base("Phone", device, backendPort)
        {
            Device = device;
            // The constructor blocks until the first screen is printed.
            WaitFor(() => Screens.Count > 0);
        }

        public string Device { get; private set; }

        /// <summary>
        /// The screens printed so far: from the top activity's name to a line "--".
        /// </summary>
        public List<string> Screens
        {
            get
            {
                var screens = new List<string>();
                var screen = new List<string>();
                lock (Lines)
                    foreach (var line in Lines)
                    {
                        // A bracketed line starts a new screen and drops unclosed lines before it:
                        // "x", "[Main]", "a", "--" give one screen "[Main]\na".
                        if (line.StartsWith("[") && line.EndsWith("]"))
                            screen.Clear();
                        if (line != "--")
                            screen.Add(line);
                        else
                        {
                            screens.Add(string.Join("\n", screen));
                            screen.Clear();
                        }
                    }
                return screens;
            }
        }

        public string Screen
        {
            get { return Screens.Last(); }
        }

        /// <summary>
        /// Types one command and gives the screen printed after it.
        /// </summary>
        public string Do(string command)
        {
            // The count is taken before writing, so the wait ends only on a screen printed after
            // this command.
            int count = Screens.Count;
            Process.StandardInput.WriteLine(command);
            WaitFor(() => Screens.Count > count);
            return Screen;
        }

        /// <summary>
        /// Lets time pass, half a second a step, until the screen shows the text (15 s at most).
        /// </summary>
        public string Until(string text)
        {
            // At most 30 half-second waits; the last screen is returned even if the text never
            // appears.
            for (int i = 0; i < 30 && !Screen.Contains(text); i++)
                Do("wait 0.5");
            return Screen;
        }

        /// <summary>
        /// Sets the beacons in the air by minor (major 1 of the data's UUID) and accuracy.
        /// </summary>
        public string Beacons(params (int Minor, double Accuracy)[] beacons)
        {
            // Invariant formatting keeps '.' as the decimal point, so (3, 1.5) becomes Uuid +
            // ":1:3:1.5".
            return Do("beacons " + string.Join(" ", beacons.Select(b => FormattableString.Invariant($"{Uuid}:1:{b.Minor}:{b.Accuracy}"))));
        }
    }

    public class Backend : Run
    {
        public Backend(string data = null, int? port = null) : this(port ?? FreePort(), data)
        {
        }

        /// <summary>
        /// The data folder is passed with --data only when one is given.
        /// </summary>
        private Backend(int port, string data) : base("Server", "--port " + port + (data == null ? "" : " --data " + data))
        {
            Port = port;
            WaitFor(() => Output.Contains("backend stand-in on"));
        }

        public int Port { get; private set; }

        /// <summary>
        /// A backend serving the given exhibition data from a folder of its own.
        /// </summary>
        public static Backend With(JsonNode dictionary)
        {
            var folder = NewFolder();
            // The folder holding dictionary.json becomes the backend's --data argument.
            File.WriteAllText(Path.Combine(folder, "dictionary.json"), dictionary.ToJsonString());
            return new Backend(folder);
        }
    }
}
