/*
 * Carries the beacons found in one ranging pass together with their region.
 */
using System;

using RadiusNetworks.IBeaconAndroid;
using System.Collections.Generic;

namespace Belvavia.Droid
{
    public class RangeEventArgs : EventArgs
    {
        public Region Region { get; set; }

        public ICollection<IBeacon> Beacons { get; set; }
    }
}
