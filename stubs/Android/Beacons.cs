// Stand-in for RadiusNetworks.IBeaconAndroid (the iBeacon library) over the stand-in device's
// beacon radio: while ranging, about once a second it hands the beacons in the air that match
// the region to the range notifier, on a background thread; while monitoring, it reports the
// first match appearing and the last one going.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Stub;

namespace RadiusNetworks.IBeaconAndroid
{
    public interface IBeaconConsumer
    {
        void OnIBeaconServiceConnect();
    }

    public interface IRangeNotifier
    {
        void DidRangeBeaconsInRegion(ICollection<IBeacon> beacons, Region region);
    }

    public interface IMonitorNotifier
    {
        void DidEnterRegion(Region region);

        void DidExitRegion(Region region);
    }

    public class IBeacon : Java.Lang.Object
    {
        public IBeacon(string proximityUuid, int major, int minor, double accuracy)
        {
            ProximityUuid = proximityUuid;
            Major = major;
            Minor = minor;
            Accuracy = accuracy;
        }

        public string ProximityUuid { get; private set; }
        public int Major { get; private set; }
        public int Minor { get; private set; }
        public double Accuracy { get; private set; }
    }

    public class Region : Java.Lang.Object
    {
        /// <summary>
        /// The uniqueId is not kept in this stub.
        /// </summary>
        public Region(string uniqueId, string proximityUuid, int? major, int? minor)
        {
            ProximityUuid = proximityUuid;
            Major = major;
            Minor = minor;
        }

        public string ProximityUuid { get; private set; }
        public int? Major { get; private set; }
        public int? Minor { get; private set; }

        internal bool Matches(IBeacon beacon)
        {
            return (ProximityUuid == null || string.Equals(ProximityUuid, beacon.ProximityUuid, System.StringComparison.OrdinalIgnoreCase))
                && (Major == null || Major == beacon.Major) && (Minor == null || Minor == beacon.Minor);
        }
    }

    public class IBeaconManager : Java.Lang.Object
    {
        private static readonly IBeaconManager instance = new IBeaconManager();
        private IRangeNotifier rangeNotifier;
        private IMonitorNotifier monitorNotifier;
        private Region rangingRegion;
        private Region monitoringRegion;
        private bool inside;
        private bool bound;

        public static IBeaconManager GetInstanceForApplication(Context context)
        {
            return instance;
        }

        public void Bind(IBeaconConsumer consumer)
        {
            Device.Post(consumer.OnIBeaconServiceConnect);
            if (bound)
                return;
            bound = true;
            new Thread(() =>
            {
                for (Thread.Sleep(1000); bound; Thread.Sleep(1000))
                    Scan();
            }) { IsBackground = true, Name = "Radio" }.Start();
        }

        public void UnBind(IBeaconConsumer consumer)
        {
            bound = false;
        }

        public void SetRangeNotifier(IRangeNotifier notifier)
        {
            rangeNotifier = notifier;
        }

        public void SetMonitorNotifier(IMonitorNotifier notifier)
        {
            monitorNotifier = notifier;
        }

        /// <summary>
        /// Only one region is ranged at a time in this stub. A new region replaces the last one,
        /// and Stop clears it whatever region is passed, unlike the library, which can range
        /// several regions at once.
        /// </summary>
        public void StartRangingBeaconsInRegion(Region region)
        {
            rangingRegion = region;
        }

        public void StopRangingBeaconsInRegion(Region region)
        {
            rangingRegion = null;
        }

        /// <summary>
        /// Monitoring keeps one region in the same way as ranging does.
        /// </summary>
        public void StartMonitoringBeaconsInRegion(Region region)
        {
            monitoringRegion = region;
        }

        public void StopMonitoringBeaconsInRegion(Region region)
        {
            monitoringRegion = null;
        }

        private void Scan()
        {
            var air = Device.Air;
            var ranging = rangingRegion;
            if (ranging != null && rangeNotifier != null)
                Device.Guard(() => rangeNotifier.DidRangeBeaconsInRegion(air.Where(ranging.Matches).ToList(), ranging));
            var monitoring = monitoringRegion;
            if (monitoring != null && monitorNotifier != null && inside != air.Any(monitoring.Matches))
            {
                inside = !inside;
                Device.Guard(() =>
                {
                    if (inside)
                        monitorNotifier.DidEnterRegion(monitoring);
                    else
                        monitorNotifier.DidExitRegion(monitoring);
                });
            }
        }
    }
}
