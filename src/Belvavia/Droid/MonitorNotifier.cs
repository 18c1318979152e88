using System;

using RadiusNetworks.IBeaconAndroid;

namespace Belvavia.Droid
{
    /// <summary>
    /// Turns the beacon library's IMonitorNotifier callbacks into .NET events: entering a region
    /// gives state 1, leaving it state 0.
    /// </summary>
    public class MonitorNotifier : Java.Lang.Object, IMonitorNotifier
    {
        public event EventHandler<MonitorEventArgs> EnterRegionComplete;
        public event EventHandler<MonitorEventArgs> ExitRegionComplete;

        public void DidEnterRegion(Region region)
        {
            if (EnterRegionComplete != null)
                EnterRegionComplete(this, new MonitorEventArgs() { Region = region, State = 1 });
        }

        public void DidExitRegion(Region region)
        {
            if (ExitRegionComplete != null)
                ExitRegionComplete(this, new MonitorEventArgs() { Region = region, State = 0 });
        }
    }
}
