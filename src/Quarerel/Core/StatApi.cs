/*
 * Reports the device's nearest beacon to a statistics server. Init hooks ChangeActiveBeacon so
 * that each new nearest beacon is posted at once. It also sets up a ten-second timer, started by
 * the first send, that re-posts the current nearest beacon once a minute has passed since the last
 * send. Failed requests are queued and replayed in order after the next successful one.
 */
using System;
using System.Collections.Generic;
using Quarerel.Core.Data;
using RestSharp;
using System.Timers;
using System.Runtime.CompilerServices;
using Quarerel.Core;

namespace Quarerel.Core
{
    public static class StatApi
    {
        private const String StatUrl = "http://node.stats.example/";
        /// <summary>
        /// Whether the timer has been started; this is set by the first send, not by Init.
        /// </summary>
        private static bool isStart;

        private static DateTime LastSentTime;
        private static Int32 LastBeaconId;
        private static List<RestRequest> RequestDump;
        private static Timer Timer;

        public static void Init()
        {
            BeaconActivity.Events.ChangeActiveBeacon += (sender, e) =>
            {
                SetCurrentData(e);
            };
            RequestDump = new List<RestRequest>();
            Timer = new Timer(10000);
            LastSentTime = new DateTime();
            Timer.Elapsed += (sender, e) =>
            {
                CheckData();
            };
            isStart = false;
        }

        private static void CheckData()
        {
            if (LastSentTime.AddMinutes(1) < DateTime.UtcNow)
                SetCurrentData(BeaconActivity.GetBeaconEventArgs());
        }

        /// <summary>
        /// The timer and the beacon events call in from their own threads, one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void SetCurrentData(BeaconEventArgs e)
        {
            // Skips a null argument and any repeat of the last successfully sent beacon within a
            // minute; a different beacon, or the same one after a minute, goes through.
            if (e == null || (Object.Equals(LastBeaconId, e.Beacon.Id) && LastSentTime.AddMinutes(1) > DateTime.UtcNow))
                return;

            if (!isStart)
            {
                Timer.Start();
                isStart = true;
            }

            // The send time is recorded before the request, so a failed attempt also restarts the
            // one-minute window.
            LastSentTime = DateTime.UtcNow;

            RestClient client = new RestClient();
            client.BaseUrl = new Uri(StatUrl);

            RestRequest req = new RestRequest(Method.POST);
            req.AddParameter("uuid", DataManager.MainInfo.Uuid);
            req.AddParameter("api_beacon_id", e.Beacon.Id);
            req.AddParameter("unix_timestamp", Helper.DateTimeToTimestamp(LastSentTime));
            req.AddParameter("device_description", DataManager.MainInfo.Info);
            req.AddParameter("accuracy", e.Beacon.Accuracy);
            // Neighbours are the at most two beacons ranked after the nearest one, taken from
            // BeaconEventArgs and sent as a JSON string parameter.
            List<Neightbors> neig = new List<Neightbors>();
            if (e.BeaconSiblings != null)
	            foreach (var item in e.BeaconSiblings) {
		            neig.Add(new Neightbors() {api_beacon_id = item.Id, accuracy = item.Accuracy});
	            }

            req.AddParameter("neightbors",
                             new RestSharp.Serialization.Json.JsonSerializer().Serialize(neig));
            req.RequestFormat = DataFormat.Json;
            req.Timeout = 5000;
            var re = client.Execute<StatResponse>(req);
            // A failed request is queued only when its beacon differs from the last one sent
            // successfully.
            if (re.ResponseStatus != ResponseStatus.Completed)
            {
                if (e.Beacon.Id != LastBeaconId)
                    RequestDump.Add(req);
            }
            else
            {
                LastBeaconId = e.Beacon.Id;
                if (RequestDump.Count > 0)
                {
                    // The queue is copied so that items can be removed while iterating; replay
                    // stops at the first failure, which keeps that request and all later ones in
                    // order.
                    RestRequest[] requestDumpForeach = new RestRequest[RequestDump.Count];
                    RequestDump.CopyTo(requestDumpForeach);
                    foreach (var item in requestDumpForeach)
                    {
                        re = client.Execute<StatResponse>(item);
                        if (re.ResponseStatus == ResponseStatus.Completed)
                            RequestDump.Remove(item);
                        else
                            break;
                    }
                }
            }

        }
    }
}
