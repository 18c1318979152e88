/*
 * Runs one quest task. It shows the task's title, its tip and how many tasks of the current quest
 * are done. When the button is pressed it checks, on five one-second ticks, whether the task's
 * beacon is among those BeaconActivity currently reports. Three or more hits record the task
 * through UserQuest.setProgress. If every task is then complete, the layout switches to a
 * completion screen showing a code from DeviceInfo.CodeGenerate; otherwise, as after a failed
 * check, the button becomes a close button that goes back. The fields i, inc and flag carry the
 * check's state from one timer tick to the next.
 */
using System;
using System.Linq;
using Android.Widget;
using Android.App;
using Quarerel.Core.Data;
using System.Timers;
using Quarerel.Core;

namespace Belvavia.Droid
{
    [Activity(Label = "QuestPerform", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class QuestPerform : Activity
    {
        private QuestItem CurrentQuest;
        private TextView TimerLabel;
        private TextView Tip;
        private Button Go;
        /// <summary>
        /// Number of ticks on which the task's beacon was seen.
        /// </summary>
        private int inc;
        /// <summary>
        /// Number of ticks elapsed; both checks for an outcome fire only when it reaches 5.
        /// </summary>
        private int i;
        /// <summary>
        /// Set during a tick if the beacon is seen and cleared after it is counted, so each tick
        /// adds at most 1 to inc.
        /// </summary>
        private bool flag;

        private int IDQuest;

        public void HideActionBar()
        {
            var actionBar = ActionBar;
            actionBar.SetDisplayShowHomeEnabled(false);
            actionBar.SetDisplayShowTitleEnabled(false);
            actionBar.Hide();
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            HideActionBar();

            base.OnCreate(bundle);

            SetContentView(Resource.Layout.QuestPerform);

            int completedItems = 0;

            foreach (QuestItem q in Dictionary.GetCurrentQuest().Items)
            if (q.IsCompleted())
                    completedItems++;

            TextView completedItemsField = FindViewById<TextView>(Resource.Id.TBoothTextForQuest);
            completedItemsField.SetTextKeepState("Посещено " + completedItems + " из " + Dictionary.GetCurrentQuest().Items.Count() + " стендов ");

            // The IDQuest extra must name an item of the current quest: Find returns null
            // otherwise, and reading the title below then fails.
            IDQuest = Convert.ToInt32(Intent.GetStringExtra("IDQuest"));

            CurrentQuest = Dictionary.GetCurrentQuest().Items.Find(o => o.Id == IDQuest);
            TimerLabel = FindViewById<TextView>(Resource.Id.textViewCountReference);
            TimerLabel.Visibility = Android.Views.ViewStates.Invisible;

            TextView TitleQuest = FindViewById<TextView>(Resource.Id.TextForQuestTitle);
            Tip = FindViewById<TextView>(Resource.Id.TipQuest);

            TitleQuest.SetTextKeepState(CurrentQuest.Title);
            Tip.SetTextKeepState(CurrentQuest.Description);

            Go = FindViewById<Button>(Resource.Id.ButtonGotIt);
            Go.Click += CheckQuest;
        }

        /// <summary>
        /// After either outcome CheckQuest is removed from the button and the timer is stopped, so
        /// the counters serve a single check for each activity instance.
        /// </summary>
        private void CheckQuest(object sender, EventArgs e)
        {
            Go.Visibility = Android.Views.ViewStates.Invisible;
            RunOnUiThread(() => TimerLabel.Visibility = Android.Views.ViewStates.Visible);
            Tip.SetTextKeepState("Для завершения задания оставайтесь на месте");

            // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why every view
            // change inside the handler is posted with RunOnUiThread.
            Timer t = new Timer(1000);
            t.Start();
            t.Elapsed += (sender1, e1) =>
            {
                RunOnUiThread(() =>
                {
                    // Uses i + 1 before i is incremented, so the label counts 1 to 5.
                    TimerLabel.Text = (i + 1).ToString();
                });

                foreach (var beacon in BeaconActivity.GetSortable())
                {
                    if (CurrentQuest.BeaconId == beacon.Id)
                        flag = true;
                }
                i++;

                if (flag) inc++;
                flag = false;

                // Example: the beacon is seen on ticks 1, 2 and 4, so inc is 3 when i reaches 5
                // and the task succeeds; seeing it on only two ticks leads to the branch below.
                // The timer is stopped inside the posted action, so a late tick with i at 6
                // matches neither branch.
                if (inc >= 3 && i == 5)
                {
                    RunOnUiThread(() => {
                        t.Stop();
                        TimerLabel.SetTextKeepState(" ");
                        Go.Visibility = Android.Views.ViewStates.Visible;

                        UserQuest.setProgress(CurrentQuest.Id, Dictionary.GetCurrentQuest().Id);

                        int completedItems = 0;

                        foreach (QuestItem q in Dictionary.GetCurrentQuest().Items)
                            if (q.IsCompleted())
                                completedItems++;

                        // Completion is recounted after setProgress, so the task just finished is
                        // included in the comparison with the total.
                        if (completedItems == Dictionary.GetCurrentQuest().Items.Count())
                        {
                            SetContentView(Resource.Layout.QuestCompleted);

                            Button codeStand = FindViewById<Button>(Resource.Id.codeForItemAllCompleted);
                            codeStand.SetTextKeepState("    " + DeviceInfo.CodeGenerate(Dictionary.GetCurrentQuest().Id) + "    ");
                        }
                        else
                        {
                            Tip.SetTextKeepState("Задание успешно выполнено");
                            Go.Text = "ЗАКРЫТЬ!";
                            Go.Click -= CheckQuest;
                            Go.Visibility = Android.Views.ViewStates.Visible;
                        }

                        Go.Click += (sender2, e2) =>
                        {
                            this.OnBackPressed();
                        };
                    });
                }

                if (inc < 3 && i == 5)
                {
                    RunOnUiThread(() =>
                    {
                        t.Stop();
                        TimerLabel.SetTextKeepState(" ");
                        Go.Visibility = Android.Views.ViewStates.Visible;
                        Tip.SetTextKeepState("Нет. Продолжайте искать");
                        Go.Text = "ЗАКРЫТЬ!";
                        Go.Click -= CheckQuest;
                        Go.Visibility = Android.Views.ViewStates.Visible;

                        Go.Click += (sender3, e3) =>
                        {
                            this.OnBackPressed();
                        };
                    });
                }
            };
        }
    }
}
