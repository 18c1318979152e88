/*
 * Checks the beacon rules in this process, against the static state of BeaconActivity, Dictionary
 * and Notification and not through a running app. xUnit builds a new instance for each test, so
 * the constructor reloads the bundled data and empties the beacon lists before every test. Read
 * builds one reading for a minor, Scan feeds one scan pass to SetData, and Active gives the ids
 * GetSortable returns in order. Notifications are checked by sending active-beacon changes
 * straight to OnChangeActiveBeacon and recording Notification.Up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Quarerel.Core;
using Quarerel.Core.Data;
using RestSharp.Serialization.Json;
using Xunit;

namespace Belvavia.Tests
{
    /// <summary>
    /// The rules the beacon jobs rest on, run in this process on the bundled data.
    /// </summary>
    public class BeaconRulesTests
    {
        static BeaconRulesTests()
        {
            BeaconActivity.Init();
        }

        public BeaconRulesTests()
        {
            // The bundled data is deserialized again for each test, so a test that changes it,
            // such as the event times below, starts from a fresh object.
            Dictionary.Data = new JsonDeserializer().Deserialize<Dictionary>(new MyResponse(Run.BundledData().ToJsonString()));
            // These lists are static and outlive a test instance, so without clearing them,
            // readings from one test would count toward the next.
            BeaconActivity.AvalibleList.Clear();
            BeaconActivity.ActiveBeaconList.Clear();
            BeaconActivity.SortableActiveBeaconList = null;
        }

        private static Beacon Read(int minor, double accuracy)
        {
            // Every reading uses major 1 and the phone's UUID. Minor 9 gives null, as the distance
            // test asserts.
            return Beacon.GetLocalBeacon(Phone.Uuid, 1, minor, accuracy);
        }

        private static void Scan(params (int Minor, double Accuracy)[] readings)
        {
            // One call is one scan pass, with every tuple heard in that same pass.
            BeaconActivity.SetData(readings.Select(r => Read(r.Minor, r.Accuracy)).ToArray());
        }

        private static int[] Active()
        {
            return BeaconActivity.GetSortable().Select(b => b.Id).ToArray();
        }

        [Fact]
        public void BeaconEntersAfterThreeReadingsAndLeavesAfterMoreThanSixInconsistentOnes()
        {
            // Two passes are not enough; the third makes beacon 1 active.
            Scan((1, 2.0));
            Scan((1, 2.0));
            Assert.Empty(Active());
            Scan((1, 2.0));
            Assert.Equal(new[] { 1 }, Active());
            // Accuracy -1 counts as an inconsistent reading. Six in a row keep the beacon, and the
            // seventh removes it.
            for (int i = 0; i < 6; i++)
                Scan((1, -1));
            Assert.Equal(new[] { 1 }, Active());
            Scan((1, -1));
            Assert.Empty(Active());
        }

        [Fact]
        public void ActiveBeaconsOrderByAccuracyAndAChangeInTheLastPlaceIsReported()
        {
            for (int i = 0; i < 3; i++)
                Scan((3, 4.0), (1, 0.5), (2, 2.0));
            // Ordered by accuracy ascending: 0.5, 2.0, 4.0.
            Assert.Equal(new[] { 1, 2, 3 }, Active());

            // Over these six passes beacon 3 is only heard with -1, and beacon 4 joins in the last
            // two. The next pass is then beacon 3's seventh inconsistent reading and beacon 4's
            // third reading.
            for (int i = 0; i < 6; i++)
                Scan(i < 4 ? new[] { (1, 0.5), (2, 2.0), (3, -1.0) } : new[] { (1, 0.5), (2, 2.0), (3, -1.0), (4, 4.5) });
            var reported = new List<int[]>();
            EventHandler<BeaconsEventArgs> record = (sender, e) => reported.Add(e.Beacons.Select(b => b.Id).ToArray());
            BeaconActivity.Events.ChangeActiveBeaconList += record;
            Scan((1, 0.5), (2, 2.0), (3, -1), (4, 4.5));
            BeaconActivity.Events.ChangeActiveBeaconList -= record;
            // Beacon 3 leaves and beacon 4 enters in the same pass, and exactly one change event
            // is raised with the new list.
            Assert.Equal(new[] { new[] { 1, 2, 4 } }, reported);
        }

        [Fact]
        public void DistanceTypeFollowsTheAccuracy()
        {
            // An accuracy of 0.5 is Immediate, 1 is Near, 5 is Far and 50 is None. A negative
            // accuracy gives None and is stored as 1000.
            Assert.Equal(Beacon.DistanceType.Immediate, Read(1, 0.5).Distance);
            Assert.Equal(Beacon.DistanceType.Near, Read(1, 1).Distance);
            Assert.Equal(Beacon.DistanceType.Far, Read(1, 5).Distance);
            Assert.Equal(Beacon.DistanceType.None, Read(1, 50).Distance);
            Assert.Equal(Beacon.DistanceType.None, Read(1, -1).Distance);
            Assert.Equal(1000, Read(1, -1).Accuracy);
            Assert.Null(Read(9, 0.5));
        }

        [Fact]
        public void NotificationsHoldBackThePlaceTwiceInARowAndAgainWithinAMinute()
        {
            var raised = new List<NotificationItem>();
            EventHandler<NotificationEventArgs> record = (sender, e) => raised.Add(e.Notification);
            Notification.Up += record;
            // Of minors 1, 1, 2, 1, 4 only the first 1 and the 2 notify. The second 1 repeats the
            // last place, the third comes within a minute, and 4 adds nothing yet.
            foreach (int minor in new[] { 1, 1, 2, 1, 4 })
                BeaconActivity.Events.OnChangeActiveBeacon(new BeaconEventArgs(Read(minor, 0.5), null));
            // Event 0 is moved to run now, so the first 4 below raises an Event notification and
            // the second, a repeat, raises nothing.
            Dictionary.Data.Events[0].TimeStart = DateTime.Now.AddMinutes(-5);
            Dictionary.Data.Events[0].TimeEnd = DateTime.Now.AddMinutes(5);
            foreach (int minor in new[] { 4, 4 })
                BeaconActivity.Events.OnChangeActiveBeacon(new BeaconEventArgs(Read(minor, 0.5), null));
            Notification.Up -= record;

            Assert.Equal(new object[] { Booth.LocalLoad(1), Booth.LocalLoad(2), Dictionary.Data.Events[0] }, raised.Select(n => n.Item));
            Assert.Equal(new[] { Notification.NotificationType.Booth, Notification.NotificationType.Booth, Notification.NotificationType.Event }, raised.Select(n => n.Type));
            Assert.Contains("РОБОТЫ СЕВЕРА", raised[0].Title);
            Assert.Contains("Открытие", raised[2].Title);
        }

        [Fact]
        public void BeaconNotHeardForAMinuteLeavesAtTheTimersNextPass()
        {
            for (int i = 0; i < 3; i++)
                Scan((1, 0.5), (2, 1.0));
            // The entry is looked up with a freshly read beacon of the same minor. Its last update
            // is set two minutes back, past the one-minute limit.
            BeaconActivity.AvalibleList[Read(1, 0.5)].LastUpdate = DateTime.Now.AddMinutes(-2);
            // A short interval makes the timer pass run during the wait, which lasts at most 50 ×
            // 100 ms. The interval is set back to 60000 afterwards.
            BeaconActivity.Timer.Interval = 100;
            for (int i = 0; i < 50 && Active().Length > 1; i++)
                Thread.Sleep(100);
            BeaconActivity.Timer.Interval = 60000;
            Assert.Equal(new[] { 2 }, Active());
        }
    }
}
