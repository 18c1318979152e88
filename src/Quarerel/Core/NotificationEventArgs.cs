/*
 * Carries one NotificationItem to Up subscribers, holding the message, its kind, the loaded event
 * or booth, and where the name sits within Title.
 */
using System;

namespace Quarerel.Core
{
    public class NotificationEventArgs: EventArgs
    {
        public NotificationItem Notification;

        public NotificationEventArgs(NotificationItem item)
        {
            Notification = item;
        }
    }

    public class NotificationItem
    {
        public string Title { get; set; }
        public Notification.NotificationType Type { get; set; }
        public object Item { get; set; }
        public int StartSelectedText { get; set; }
        public int LengthSelectedText { get; set; }
        public bool Important { get; set; }
    }
}
