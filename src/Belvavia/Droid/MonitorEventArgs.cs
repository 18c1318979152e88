/*
 * Carries a beacon region and an integer state for a monitoring callback.
 */
using System;

using RadiusNetworks.IBeaconAndroid;


namespace Belvavia.Droid
{
    public class MonitorEventArgs : EventArgs
    {
        public Region Region { get; set; }

        public int State { get; set; }
    }
}
