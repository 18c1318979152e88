// The phone: boots the app on the stand-in device (stubs/Android) and reads one command a line
// from standard input, printing the screen after each; it quits at the end of input.
// The device folder (first argument, default .device) is the app's HOME and working directory.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Stub;

var folder = Path.GetFullPath(args.Length > 0 ? args[0] : ".device");
Directory.CreateDirectory(folder);
Environment.SetEnvironmentVariable("HOME", folder);
Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
Directory.SetCurrentDirectory(folder);

Device.Boot(typeof(Belvavia.Droid.Resource).Assembly);
Console.Write(Device.Screen());
Console.WriteLine("--");
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    string answer = null;
    switch (words[0])
    {
        case "tap" when words.Length == 2:
            answer = Device.Tap(words[1]);
            break;
        case "item" when words.Length == 3:
            answer = Device.Item(words[1], int.Parse(words[2]));
            break;
        case "back":
            Device.Back();
            break;
        case "notification":
            Device.TapNotification();
            break;
        case "beacons":
            Device.SetBeacons(words.Skip(1).Select(w => w.Split(':')).Select(b =>
                (b[0], int.Parse(b[1]), int.Parse(b[2]), double.Parse(b[3], CultureInfo.InvariantCulture))));
            break;
        case "wait" when words.Length == 2:
            Thread.Sleep(TimeSpan.FromSeconds(double.Parse(words[1], CultureInfo.InvariantCulture)));
            break;
        default:
            answer = "commands: tap ID | item ID N | back | notification | beacons UUID:MAJOR:MINOR:ACCURACY ... | wait S";
            break;
    }
    Console.WriteLine("> " + line + (answer == null ? "" : "  (" + answer + ")"));
    Console.Write(Device.Screen());
    Console.WriteLine("--");
}
Environment.Exit(0);
