using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Quarerel.Core.Data;
using SQLite;
using Xunit;

namespace Belvavia.Tests
{
    /// <summary>
    /// The app with the backend stand-in: data sync, prize code, statistics and booth images.
    /// </summary>
    public class BackendTests
    {
        [Fact]
        public void FirstStartTakesTheServersDataAndLaterStartsKeepIt()
        {
            using var backend = new Backend();
            string device = Run.NewFolder();
            using (var phone = new Phone(device, backend.Port))
            {
                Assert.Contains("\"Новые материалы\"", phone.Screen);
                Assert.Contains("\"Закрытие выставки\"", phone.Do("item left_drawer 1") + phone.Do("item viewPager 1"));
            }
            using (var db = new SQLiteConnection(Path.Combine(device, "db.db3")))
                Assert.InRange(db.Table<DeviceInfo>().First().CheckTime, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);
            Assert.Contains("v1/dictionary?timestamp=1428645600 200", backend.Output);

            using (var phone = new Phone(device, backend.Port))
                Assert.Contains("\"Новые материалы\"", phone.Screen);
            Assert.Matches("v1/dictionary\\?timestamp=\\d+ 304", backend.Output);
        }

        [Fact]
        public void PrizeCodeIsPostedOnceAndShownAgain()
        {
            var data = Run.BundledData();
            var items = data["quest"][0]["items"].AsArray();
            while (items.Count > 1)
                items.RemoveAt(1);
            using var backend = Backend.With(data);
            using var phone = new Phone(null, backend.Port);
            phone.Do("item left_drawer 3");
            phone.Do("tap Guide_Close");
            phone.Beacons((1, 0.5));
            phone.Until("direction2.png");
            phone.Do("item QuestList 0");
            phone.Do("tap ButtonGotIt");
            string completed = phone.Until("#codeForItemAllCompleted");
            Assert.StartsWith("[QuestPerform]", completed);
            string code = Regex.Match(completed, "#codeForItemAllCompleted Button \" +(.+?) +\"").Groups[1].Value;
            Assert.NotEmpty(code);
            Assert.Contains("POST api.expo.example/quest/set 200 uuid=7e57ab1e0d15c0de quest_id=1 code=" + code, backend.Output);

            phone.Do("back");
            phone.Do("tap imageViewShowMenu");
            Assert.Contains("#quest_code Button \"    " + code + "    \"", phone.Do("item left_drawer 3"));
            Assert.Single(Regex.Matches(backend.Output, "quest/set"));
        }

        [Fact]
        public void StatisticsQueuedWhileTheServerIsDownGoOutAfterTheNextReport()
        {
            int port = Run.FreePort();
            using var phone = new Phone(null, port);
            phone.Beacons((3, 0.5));
            for (int i = 0; i < 30 && !phone.Output.Contains("bg update one"); i++)
                phone.Do("wait 0.5");
            using var backend = new Backend(null, port);
            phone.Beacons((3, 3.0), (2, 0.5));
            string report = "POST node.stats.example/ 200 uuid=7e57ab1e0d15c0de api_beacon_id=(\\d) .* neightbors=(.*)";
            for (int i = 0; i < 30 && Regex.Matches(backend.Output, report).Count < 2; i++)
                phone.Do("wait 0.5");
            var reports = Regex.Matches(backend.Output, report);
            Assert.Equal(2, reports.Count);
            Assert.Equal("2", reports[0].Groups[1].Value);
            Assert.Equal("[{\"api_beacon_id\":3,\"accuracy\":3}]", reports[0].Groups[2].Value);
            Assert.Equal("3", reports[1].Groups[1].Value);
        }

        [Fact]
        public void BoothImagesDownloadOnceThenComeFromTheCache()
        {
            int port = Run.FreePort();
            using var phone = new Phone(null, port);
            phone.Do("item left_drawer 0");
            Assert.Contains("0: ImageView booth_st.png 400x300", phone.Do("item Members 0"));
            phone.Do("wait 1");
            phone.Do("back");
            using var backend = new Backend(null, port);
            Assert.Contains("0: ImageView booth_st.png 400x300", phone.Do("item Members 0"));
            string loaded = phone.Until("booth1b.png");
            Assert.Contains("0: ImageView booth1.png 640x480", loaded);
            Assert.Contains("1: ImageView booth1b.png 640x480", loaded);
            phone.Do("back");
            Assert.Contains("0: ImageView booth1.png 640x480", phone.Do("item Members 0"));
            Assert.Single(Regex.Matches(backend.Output, "GET api.expo.example/images/booth1.png 200"));
        }
    }
}
