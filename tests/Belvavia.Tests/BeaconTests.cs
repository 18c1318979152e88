/*
 * Runs the app on a Phone, sets the beacons it hears, and reads the screen text its commands
 * return. Until waits for a piece of text to appear. These tests check how the booth list and the
 * quest list reorder by distance, when the quest check passes, and which proximity notification or
 * toast appears. Beacons are given as (minor, accuracy) pairs, like the readings in the rules
 * tests.
 */
using System;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Belvavia.Tests
{
    /// <summary>
    /// Beacons in the air drive the lists, the quest check and the proximity notifications.
    /// </summary>
    public class BeaconTests
    {
        /// <summary>
        /// A regex for one list row: {0} is the distance image file and {1} the title, with any
        /// size text allowed after the image name.
        /// </summary>
        private const string Row = "\\s+#Booth_distance ImageView {0}[^\\n]*\\s+LinearLayout\\s+#Booth_Title TextView \"{1}\"";

        [Fact]
        public void NearestBoothsMoveToTheTopOfTheMembersWithTheirDistance()
        {
            using var phone = new Phone();
            phone.Do("item left_drawer 0");
            phone.Beacons((3, 0.5), (2, 3.0));
            // Waits until both beacons show in the list.
            string screen = phone.Until("direction3.png");
            // The 0.5 reading shows direction2.png and the 3.0 reading direction3.png. The booth
            // with no beacon stays third and has no image name.
            Assert.Matches("0: #member_list_item LinearLayout" + string.Format(Row, "direction2.png", "Космос рядом"), screen);
            Assert.Matches("1: #member_list_item LinearLayout" + string.Format(Row, "direction3.png", "Умный дом"), screen);
            Assert.Matches("2: #member_list_item LinearLayout\\s+#Booth_distance ImageView\\s+LinearLayout\\s+#Booth_Title TextView \"Роботы Севера\"", screen);

            // A change heard while another screen is shown orders the members when they come back.
            phone.Do("tap imageViewShowMenu");
            phone.Do("item left_drawer 1");
            // The list is not on screen, so the new order can only come from a change heard in the
            // background.
            HearChange(phone, (1, 1.5));
            phone.Do("tap imageViewShowMenu");
            Assert.Matches("1: #member_list_item LinearLayout" + string.Format(Row, "direction3.png", "Роботы Севера"), phone.Do("item left_drawer 0"));
        }

        [Fact]
        public void NearestQuestItemMovesToTheTopWithItsDistance()
        {
            using var phone = new Phone();
            phone.Do("item left_drawer 3");
            phone.Do("tap Guide_Close");
            // An accuracy of 20 still shows a distance, as direction4.png.
            phone.Beacons((3, 20));
            Assert.Matches("0: LinearLayout" + string.Format(Row, "direction4.png", "Поймайте спутник"), phone.Until("direction4.png"));

            phone.Do("tap imageViewShowMenu");
            phone.Do("item left_drawer 0");
            HearChange(phone, (1, 0.5));
            phone.Do("tap imageViewShowMenu");
            Assert.Matches("0: LinearLayout" + string.Format(Row, "direction2.png", "Найдите робота"), phone.Do("item left_drawer 3"));
        }

        /// <summary>
        /// Sets the beacons in the air and lets time pass until the app's active beacons change.
        /// </summary>
        private static void HearChange(Phone phone, params (int Minor, double Accuracy)[] beacons)
        {
            // Counts the "bg update all" lines so far. The loop waits in 0.5 s steps, 30 at most,
            // for a new one, and returns without failing if none comes.
            int updates = Regex.Matches(phone.Output, "bg update all").Count;
            phone.Beacons(beacons);
            for (int i = 0; i < 30 && Regex.Matches(phone.Output, "bg update all").Count == updates; i++)
                phone.Do("wait 0.5");
        }

        [Fact]
        public void QuestTaskIsDoneOnlyWithItsBeaconNear()
        {
            using var phone = new Phone();
            phone.Do("item left_drawer 3");
            phone.Do("tap Guide_Close");
            phone.Do("item QuestList 0");
            phone.Do("tap ButtonGotIt");
            // With no beacon heard, the check fails and the count stays at 0 of 3.
            string failed = phone.Until("ЗАКРЫТЬ!");
            Assert.Contains("#TipQuest TextView \"Нет. Продолжайте искать\"", failed);
            Assert.Contains("#ButtonGotIt Button \"ЗАКРЫТЬ!\"", failed);
            Assert.Contains("\"Посещено 0 из 3 стендов \"", phone.Do("tap ButtonGotIt"));

            phone.Beacons((1, 0.5));
            // Waits for the beacon to show in the list before checking again.
            phone.Until("direction2.png");
            phone.Do("item QuestList 0");
            phone.Do("tap ButtonGotIt");
            Assert.Contains("#TipQuest TextView \"Задание успешно выполнено\"", phone.Until("ЗАКРЫТЬ!"));
            string quest = phone.Do("tap ButtonGotIt");
            // Closing after success returns to MainActivity with the count at 1 of 3. The row now
            // has a check icon next to its distance.
            Assert.StartsWith("[MainActivity]", quest);
            Assert.Contains("\"Посещено 1 из 3 стендов \"", quest);
            Assert.Matches("0: LinearLayout\\s+ImageView CheckIcon.png 32x32\\s+#Booth_distance ImageView direction2.png 32x32\\s+LinearLayout\\s+#Booth_Title TextView \"Найдите робота\"", quest);
        }

        [Fact]
        public void NearABoothANotificationOpensItsPage()
        {
            using var phone = new Phone();
            phone.Do("item left_drawer 0");
            phone.Beacons((3, 0.5));
            // Waits for the notification line in the output.
            string screen = phone.Until("notification: Belvavia-2015: ");
            // Only the text after "notification:" is searched, so the upper-case title has to come
            // from the notification.
            Assert.Contains("КОСМОС РЯДОМ", screen.Substring(screen.IndexOf("notification:")));
            Assert.Contains("#TextToast TextView", screen);
            // Opening the notification leads to the booth's Participant page.
            string booth = phone.Do("notification");
            Assert.StartsWith("[Participant]", booth);
            Assert.Contains("#speaker_name TextView \"Космос рядом\"", booth);
        }

        [Fact]
        public void NearARoomWhileItsEventRunsAToastOpensTheEvents()
        {
            // A copy of the bundled data has event 0 running from an hour ago to an hour ahead,
            // written in the "s" sortable format. The backend serves it on its own port, and the
            // phone connects there.
            var data = Run.BundledData();
            var opening = data["event"][0];
            opening["time_start"] = DateTime.Now.AddHours(-1).ToString("s");
            opening["time_end"] = DateTime.Now.AddHours(1).ToString("s");
            using var backend = Backend.With(data);
            using var phone = new Phone(null, backend.Port);
            phone.Do("item left_drawer 4");
            phone.Beacons((4, 0.5));
            string screen = phone.Until("#TextToast");
            Assert.Matches("#TextToast TextView \"[^\"]*Открытие", screen);
            // Near a room, the event gives a toast but no notification.
            Assert.DoesNotContain("notification:", screen);
            string events = phone.Do("tap TextToast");
            Assert.Contains("#viewPager ViewPager", events);
            // The events pager shows today's day number and marks the running event with the now
            // icon.
            Assert.Contains("[" + DateTime.Now.Day + " ", events);
            Assert.Contains("#IconNow ImageView NowIcon.png", events);
        }
    }
}
