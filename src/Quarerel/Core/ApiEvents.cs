/*
 * Publishes quest progress to subscribers through two events, QuestItemComplete and QuestComplete.
 * Each is raised by its On method, which copies the delegate to a local before the null check so
 * that the invocation cannot hit a delegate cleared in between. The overload that takes
 * QuestEventArgs converts its argument and forwards to the QuestCompleteEventArgs overload.
 */
namespace Quarerel.Core
{
    using System;

    public class ApiEvents {
        public event EventHandler<QuestCompleteEventArgs> QuestComplete;
        public event EventHandler<QuestEventArgs> QuestItemComplete;
 
        public ApiEvents()
        {
        }

        public virtual void OnQuestComplete(QuestEventArgs e)
        {
            // Only the quest id carries over; the QuestItemId of the incoming arguments is
            // dropped.
            OnQuestComplete(new QuestCompleteEventArgs(e.QuestId));
        }
        public virtual void OnQuestItemComplete(QuestEventArgs e)
        {
            EventHandler<QuestEventArgs> handler = QuestItemComplete;
            if (handler != null)
                handler(this, e);
        }
        public virtual void OnQuestComplete(QuestCompleteEventArgs e)
        {
            EventHandler<QuestCompleteEventArgs> handler = QuestComplete;
            if (handler != null)
                handler(this, e);
        }
    }

    public class QuestEventArgs : EventArgs
    {
        public QuestEventArgs(int QuestId, int QuestItemId)
        {
            this.QuestId = QuestId;
            this.QuestItemId = QuestItemId;
        }

        public int QuestId { get; set; }
        public int QuestItemId { get; set; }
    }
    public class QuestCompleteEventArgs : EventArgs
    {
        public QuestCompleteEventArgs(int QuestId)
        {
            this.QuestId = QuestId;
        }

        public int QuestId { get; set; }
    }
}
