/*
 * Bridges the beacon library's Java ranging callback to a C# event: the library calls
 * DidRangeBeaconsInRegion, which raises DidRangeBeaconsInRegionComplete with the beacons and
 * region it received.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RadiusNetworks.IBeaconAndroid;

namespace Belvavia.Droid
{
    /// <summary>
    /// Deriving from Java.Lang.Object lets this instance be handed to the Java side as an
    /// IRangeNotifier.
    /// </summary>
    public class RangeNotifier : Java.Lang.Object, IRangeNotifier
    {
        public event EventHandler<RangeEventArgs> DidRangeBeaconsInRegionComplete;

        public void DidRangeBeaconsInRegion(System.Collections.Generic.ICollection<RadiusNetworks.IBeaconAndroid.IBeacon> beacons, RadiusNetworks.IBeaconAndroid.Region region)
        {
            this.OnDidRangeBeaconsInRegion(beacons, region);
        }

        private void OnDidRangeBeaconsInRegion(System.Collections.Generic.ICollection<RadiusNetworks.IBeaconAndroid.IBeacon> beacons, RadiusNetworks.IBeaconAndroid.Region region)
        {

            // Send an event to subscribers the a Did Range has occurred
            if (DidRangeBeaconsInRegionComplete != null)
            {
                // The beacon collection is passed on as received; with no subscribers nothing
                // happens.
                DidRangeBeaconsInRegionComplete(this, new RangeEventArgs() { Beacons = beacons, Region = region });
            }
        }
    }
}
