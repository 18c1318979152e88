using Xunit;

namespace Belvavia.Tests
{
    /// <summary>
    /// The app on the phone with its bundled data; no backend answers.
    /// </summary>
    public class AppTests
    {
        [Fact]
        public void FirstStartShowsTheOpenMenuOverTheBundledMembers()
        {
            using var phone = new Phone();
            string screen = phone.Screen;
            Assert.StartsWith("[MainActivity]", screen);
            foreach (var item in new[] { "member.png 48x48", "\"Участники\"", "bullhorn.png", "\"События\"", "map.png", "\"Карта\"", "gift.png", "\"Belvavia-квест\"", "alert.png", "\"О выставке\"" })
                Assert.Contains(item, screen);
            Assert.Contains("\"Участники Belvavia 2015\"", screen);
            Assert.Contains("0: #member_list_item", screen);
            Assert.Contains("\"Роботы Севера\"", screen);
            Assert.Contains("\"Космос рядом\"", screen);
        }

        [Fact]
        public void EventsShowOnePageADayThatTheUserTurns()
        {
            using var phone = new Phone();
            string screen = phone.Do("item left_drawer 1");
            Assert.DoesNotContain("#FlyOutMenu", screen);
            Assert.Contains("\"События Belvavia 2015\"", screen);
            Assert.Contains("PagerTabStrip [10 Апреля] 11 Апреля", screen);
            Assert.Contains("\"Конференц-зал\"", screen);
            Assert.Contains("\"10:00-11:00\"", screen);
            Assert.Contains("\"Пайка для всех\"", screen);
            screen = phone.Do("item viewPager 1");
            Assert.Contains("PagerTabStrip 10 Апреля [11 Апреля]", screen);
            Assert.Contains("\"09:05-10:30\"", screen);
            Assert.DoesNotContain("Пайка для всех", screen);
        }

        [Fact]
        public void MapShowsThePlanAndATapZoomsIt()
        {
            using var phone = new Phone();
            string screen = phone.Do("item left_drawer 2");
            Assert.Contains("\"Карта Belvavia 2015\"", screen);
            Assert.Contains("#map ScaleImageView map.png 1200x900\n", screen + "\n");
            Assert.Contains("map.png 1200x900 x2", phone.Do("tap map"));
        }

        [Fact]
        public void BoothPageOpensFromTheMembersAndLinksToTheMap()
        {
            using var phone = new Phone();
            phone.Do("item left_drawer 0");
            string screen = phone.Do("item Members 0");
            Assert.StartsWith("[Participant]", screen);
            Assert.Contains("#participant_header_color LinearLayout bg=#1E6B40", screen);
            Assert.Contains("#speaker_name TextView \"Роботы Севера\"", screen);
            Assert.Contains("0: ImageView booth_st.png 400x300", screen);
            Assert.Contains("1: ImageView booth_st.png 400x300", screen);
            Assert.Contains("#booth_location TextView \"Зал А, стенд 1\"", screen);
            Assert.Contains("#InfoListItem_Value TextView \"ООО Роботы Севера\"", screen);
            Assert.StartsWith("[MapView]", phone.Do("tap participant_header"));
            Assert.StartsWith("[Participant]", phone.Do("back"));
            Assert.StartsWith("[MainActivity]", phone.Do("back"));

            screen = phone.Do("item Members 1");
            Assert.Contains("#participant_header_color LinearLayout bg=#361E40", screen);
        }

        [Fact]
        public void AboutPagesHandPhoneMailAndSiteToOtherApps()
        {
            using var phone = new Phone();
            Assert.Contains("\"Выставка технологий Belvavia 2015.\"", phone.Do("item left_drawer 4"));
            Assert.Contains("#Second TextView \"Выставочный центр\"", phone.Screen);
            Assert.Contains("opened in another app: android.intent.action.DIAL tel:+7 000 000-00-01", phone.Do("tap Phone"));
            string mail = phone.Do("tap Email");
            Assert.Contains("opened in another app: android.intent.action.CHOOSER", mail);
            Assert.Contains("android.intent.action.SEND text/plain android.intent.extra.EMAIL=info@expo.example", mail);
            Assert.Contains("opened in another app: android.intent.action.VIEW http://expo.example/", phone.Do("tap Site"));

            phone.Do("tap imageViewShowMenu");
            string developer = phone.Do("tap aboutDevelopers");
            Assert.Contains("\"О разработчике Belvavia 2015\"", developer);
            Assert.Contains("\"Мобильные приложения для выставок.\"", developer);
            Assert.Contains("android.intent.action.DIAL tel:+7 000 000-00-02", phone.Do("tap Phone"));
        }

        [Fact]
        public void QuestOpensItsGuideOnceAndTasksShowTheirTips()
        {
            using var phone = new Phone();
            string guide = phone.Do("item left_drawer 3");
            Assert.StartsWith("[GuideForQuest]", guide);
            Assert.Contains("2: ImageView guide_3.png", guide);
            string quest = phone.Do("tap Guide_Close");
            Assert.StartsWith("[MainActivity]", quest);
            Assert.Contains("\"Квест Belvavia 2015\"", quest);
            Assert.Contains("\"Посещено 0 из 3 стендов \"", quest);
            Assert.Contains("\"Поймайте спутник\"", quest);

            phone.Do("tap imageViewShowMenu");
            Assert.StartsWith("[MainActivity]", phone.Do("item left_drawer 3"));
            Assert.StartsWith("[GuideForQuest]", phone.Do("tap linearQuestGuide"));
            phone.Do("back");
            string task = phone.Do("item QuestList 1");
            Assert.StartsWith("[QuestPerform]", task);
            Assert.Contains("#TextForQuestTitle TextView \"Включите свет\"", task);
            Assert.Contains("#TipQuest TextView \"Ищите умную лампу\"", task);
        }
    }
}
