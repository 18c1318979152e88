/*
 * Turns changes of the active beacon into notifications raised through the static Up event. Init
 * creates the history map and subscribes to BeaconActivity.Events.ChangeActiveBeacon. On each
 * change it first looks for an event running now in the beacon's room, and only if there is none,
 * for a booth tied to the beacon. checkHistory drops repeats of a found item, and
 * checkWarningForHistory decides whether it is Important. Init must run before any beacon change,
 * because the helpers use the map it creates.
 */
using Android.App;
using Android.Content;
using Belvavia.Droid;
using Quarerel.Core.Data;
using System;
using System.Collections.Generic;
using Belvavia.Core;

namespace Quarerel.Core
{
    public static class Notification
    {
        public enum NotificationType {
            Booth,
            Event,
        }

        public static event EventHandler<NotificationEventArgs> Up;

        /// <summary>
        /// Stamping lastTimeWarning here opens the five-minute quiet window that
        /// checkWarningForHistory enforces, and the local copy keeps the null check and the call on
        /// the same delegate.
        /// </summary>
        private static void OnUp(NotificationEventArgs e)
        {
            if (e.Notification.Important)
                lastTimeWarning = DateTime.Now;
            var _Up = Up;
            if (_Up != null)
                _Up(null, e);
        }

        #region nav
        private static Dictionary<object, DateTime> history;
        private static object lastObj;
        /// <summary>
        /// Stays DateTime.MinValue until the first important notification, so the first check never
        /// falls inside the quiet window.
        /// </summary>
        private static DateTime lastTimeWarning;

        /// <summary>
        /// Accepts an item and records its time if it differs from the last accepted item and is
        /// either new or was last accepted more than a minute ago. Example: A at 0s, B at 30s and A
        /// at 70s all pass, but A again at 80s fails.
        /// </summary>
        private static bool checkHistory(object obj)
        {
            if (lastObj != null && lastObj == obj)
                return false;
            if (!history.ContainsKey(obj))
            {
                history.Add(obj, DateTime.Now);
                lastObj = obj;
                return true;
            }
            if (history[obj].AddMinutes(1) < DateTime.Now)
            {
                history[obj] = DateTime.Now;
                lastObj = obj;
                return true;
            }
            return false;
        }

        /// <summary>
        /// An item is important only when more than five minutes have passed since the last
        /// important notification, and the item was never accepted or was last accepted over 20
        /// minutes ago.
        /// </summary>
        private static bool checkWarningForHistory(object obj)
        {
            if (lastTimeWarning.AddMinutes(5) > DateTime.Now)
                return false;
            if (!history.ContainsKey(obj) || history[obj].AddMinutes(20) < DateTime.Now)
                return true;
            return false;
        }
        #endregion

        #region msg

        private static readonly string[] EventMessage = new string[]{
            "{0} прямо сейчас и совсем рядом! Может, заглянуть?",
            "{0} проходит рядом с вами. Не хотите зайти?",
            "Вы в двух шагах от {0}. Интересно? Заходите!",
            "Прямо сейчас здесь проходит {0}. Присоединяйтесь!"
        };

        private static readonly string[] BoothMessage = new string[]{
            "Вы у стенда {0}. Заходите в гости!",
            "{0} всего в паре шагов от вас. Будем рады вас видеть!"
        };

        #endregion

        public static void Init()
        {
            if (history == null) history = new Dictionary<object, DateTime>();

            BeaconActivity.Events.ChangeActiveBeacon += (sender, e) =>
            {
                var time = DateTime.Now;

                var room = Room.LocalLoad(e.Beacon.Id);

                if (room != null)
                {
                    var ev = Event.LocalLoad(room.Id, time);

                    if (ev != null)
                    {
                        // An empty description falls back to the title.
                        var name = ev.Description.Length > 0 ? ev.Description : ev.Title;
                        var title = String.Format(EventMessage[new Random().Next(EventMessage.Length)], name);

                        // This runs before checkHistory, which would otherwise overwrite the
                        // item's time with now and hide the 20-minute gap.
                        bool warning = checkWarningForHistory(ev);

                        if (!checkHistory(ev))
                            return;

                        // StartSelectedText and LengthSelectedText give the span of the name
                        // inside Title.
                        OnUp(new NotificationEventArgs(new NotificationItem
                        {
                            Title = title,
                            Type = NotificationType.Event,
                            Item = ev,
                            StartSelectedText = title.IndexOf(name),
                            LengthSelectedText = name.Length,
                            Important = warning,
                        }));
                        // This return skips the booth lookup, while a room with no current event
                        // falls through to it.
                        return;
                    }
                }

                var booth = Booth.LocalLoadByBeaconId(e.Beacon.Id);

                if (booth != null)
                {
                    var text = booth.Title.ToUpper();
                    var title = String.Format(BoothMessage[new Random().Next(BoothMessage.Length)], text);

                    bool warning = checkWarningForHistory(booth);

                    if (!checkHistory(booth))
                        return;

                    OnUp(new NotificationEventArgs(new NotificationItem
                    {
                        Title = title,
                        Type = NotificationType.Booth,
                        Item = booth,
                        StartSelectedText = title.IndexOf(text),
                        LengthSelectedText = text.Length,
                        Important = warning,
                    }));
                }
            };
        }
    }
}
