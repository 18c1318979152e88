/*
 * Holds the app's reference data (booths, events, rooms, quests, info, developers, beacons) in the
 * static Data instance and keeps it in step with a bundled asset, the server and the local SQLite
 * tables. Load seeds the database from a JSON asset on first start, then LoadWithData asks the
 * server for changes since MainInfo.CheckTime. For each list, checkUpdate drops that table when
 * the incoming list is non-empty and otherwise refills the list from the database; SaveAllData
 * then writes rows back. The Get accessors return a list's first element, or a new empty object
 * when the list is null or empty.
 */
namespace Quarerel.Core.Data
{
    using Android.Content;
    using Android.Content.Res;
    using Android.Util;
    using RestSharp;
    using RestSharp.Deserializers;
    using RestSharp.Serialization.Json;
    using SQLite;
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Справочник данных
    /// </summary>
    public class Dictionary
    {
        /// <summary>
        /// Статический справочник данных
        /// </summary>
        public static Dictionary Data;

        /// <summary>
        /// Список стедов
        /// </summary>
        [DeserializeAs(Name = "booth")]
        public List<Booth> Booths { get; set; }
        /// <summary>
        /// Список ивент
        /// </summary>
        [DeserializeAs(Name = "event")]
        public List<Event> Events { get; set; }
        /// <summary>
        /// Список комнат
        /// </summary>
        [DeserializeAs(Name = "room")]
        public List<Room> Rooms { get; set; }
        /// <summary>
        /// Список квестных заданий
        /// </summary>
        [DeserializeAs(Name = "quest")]
        public List<Quest> Quests { get; set; }
        /// <summary>
        /// Список общей информации о киоске
        /// </summary>
        [DeserializeAs(Name = "info")]
        public List<Info> InfoList { get; set; }
        /// <summary>
        /// Список данных о разработчике
        /// </summary>
        [DeserializeAs(Name = "developer")]
        public List<Developer> DeveloperList { get; set; }

        /// <summary>
        /// Список информации о блютуз биконах
        /// </summary>
        [DeserializeAs(Name = "beacon")]
        public List<Beacon> BeaconList { get; set; }

        /// <summary>
        /// Загрузка справочника
        /// </summary>
        public static void Load(string path, DateTime? date = null)
        {
            ////заполнение локального справочника при первом запуске
            if (DeviceInfo.FirstStart)
            {
                // The asset at path is read in full; an empty file skips the seeding and leaves
                // only the server load below.
                string json = string.Empty;
                using (Stream input = Android.App.Application.Context.Assets.Open(path))
                using (StreamReader sr = new StreamReader(input))
                    json = sr.ReadToEnd();

                if (!string.IsNullOrEmpty(json))
                {
                    Data = new JsonDeserializer().Deserialize<Dictionary>(new MyResponse(json));
                    // Data is passed as its own data argument, so the lists checked and the lists
                    // refilled are the same object's; ReCreate drops nothing on first start.
                    checkUpdate(Data);
                    SaveAllData();
                    // The following server request asks only for changes after this date.
                    DataManager.MainInfo.CheckTime = date.Value;
                    Console.WriteLine("time {0}", DataManager.MainInfo.CheckTime);

                    DataManager.MainInfo.Save();
                }
            }

                // Runs on every start, including straight after the first-start seeding.
                LoadWithData();
        }

        private static void LoadWithData()
        {
            bool isUpdate = false;
            ////загрузка данных на сервере
            Data = Get(DataManager.MainInfo.CheckTime);

            // A null result is treated as "nothing newer". With an empty object, checkUpdate falls
            // back to the local tables for every list.
            if (Data == null)
            {
                // вернулся ответ 304, поэтому пустой обьект 
                Data = new Dictionary();
            }

            // Must run before saving: it drops tables whose lists arrived and refills Data's empty
            // lists from the database.
            isUpdate = checkUpdate(Data);
                
            //сохраняем время обновления
            if (isUpdate)
            {
                // Stored in UTC and used as the lower bound of the next request.
                DataManager.MainInfo.CheckTime = DateTime.UtcNow;
                DataManager.MainInfo.Save();

                //сохраняем базу обратно на девайс
                SaveAllData();
            }


            // A new handler is added on each call. It reloads completed items for every quest and
            // raises QuestComplete when the item's own quest is finished.
            BelvaviaApi.SessionEvents.QuestItemComplete += delegate(object sender, QuestEventArgs e)
            {
                // The handler reads the static Data at the time the event fires, not the instance
                // present when it was attached.
                foreach (var quest in Data.Quests)
                {
                    // Reloading picks up the UserQuest row that UserQuest.setProgress saves before
                    // it raises the event.
                    quest.CompletedQuest = UserQuest.Load(quest.Id);

                    // Progress counts stored completions whose item id is in Items; with 3 items
                    // and 3 completions, 3 equals Items.Count and completion is raised.
                    if (quest.Id == e.QuestId && quest.Progress == quest.Items.Count)
                    {
                        BelvaviaApi.SessionEvents.OnQuestComplete(new QuestCompleteEventArgs(quest.Id));
                    }
                }

            };
        }

        private static void SaveAllData()
        {
            // Each row goes through its own Save override, so Booth, Room, Quest and Info
            // serialize their lists into string columns first.
            Save<Booth>(Data.Booths);
            Save<Room>(Data.Rooms);
            Save<Event>(Data.Events);
            Save<Quest>(Data.Quests);
            Save<Info>(Data.InfoList);
            Save<Developer>(Data.DeveloperList);
            Save<Beacon>(Data.BeaconList);
        }

        private static void Save<T>(List<T> items)
        {
            // A null list is skipped and its table is left as it was.
            if (items != null)
            {
                foreach (var item in items)
                {
                    (item as Table).Save();
                }
            }
        }

        /// <summary>
        /// Returns true when at least one list arrived non-empty. Refilled lists are written to
        /// Data rather than data; both callers pass Data itself.
        /// </summary>
        private static bool checkUpdate(Dictionary data)
        {
            var isUpdate = false;

            if (data.Booths != null && data.Booths.Count > 0)
            {
                isUpdate = true;
                ReCreate<Booth>();
            }
            else
            {
                Data.Booths = Booth.Load();
            }

            if (data.Rooms != null && data.Rooms.Count > 0)
            {
                isUpdate = true;
                ReCreate<Room>();
            }
            else Data.Rooms = Room.Load();

            if (data.Events != null && data.Events.Count > 0)
            {
                isUpdate = true;
                ReCreate<Event>();
            }
            else Data.Events = Event.Load();

            if (data.Quests != null && data.Quests.Count > 0)
            {
                isUpdate = true;
                ReCreate<Quest>();
            }
            else Data.Quests = Quest.Load();

            if (data.InfoList != null && data.InfoList.Count > 0)
            {
                isUpdate = true;
                ReCreate<Info>();
            }
            else Data.InfoList = Info.Load();

            if (data.DeveloperList != null && data.DeveloperList.Count > 0)
            {
                isUpdate = true;
                ReCreate<Developer>();
            }
            else Data.DeveloperList = Developer.Load();

            if (data.BeaconList != null && data.BeaconList.Count > 0)
            {
                isUpdate = true;
                ReCreate<Beacon>();
            }
            else Data.BeaconList = Beacon.Load();


            // Runs after all drops above and before the caller saves rows.
            DataManager.CreateTables();

            // Attaches each quest's stored completions so its Progress reflects earlier sessions.
            foreach (var quest in Data.Quests)
            {
                quest.CompletedQuest = UserQuest.Load(quest.Id);
            }

            return isUpdate;
        }

        private static void ReCreate<T>()
        {
            // On first start nothing is dropped; asset rows are inserted or replaced by primary
            // key.
            if (!DeviceInfo.FirstStart)
            {
                using var connection = DataManager.Manager.Connect;
                connection.DropTable<T>();
            }
        }

        /// <summary>
        /// Получаем справочник данных с сервера
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private static Dictionary Get(DateTime time)
        {
            // The timestamp comes from CheckTime; a null result is treated by LoadWithData as
            // nothing new.
            var request = new RestRequest(Method.GET) { Resource = "/v1/dictionary" };
            request.AddParameter("timestamp", Helper.DateTimeToTimestamp(time));
            request.RequestFormat = DataFormat.Json;
            var result = BelvaviaApi.Execute<Dictionary>(request);

            return result;
        }

        /// <summary>
        /// Получаем текущий квестовый набор
        /// </summary>
        /// <returns></returns>
        public static Quest GetCurrentQuest()
        {
            // Only the first quest counts as current.
            if(Data.Quests!=null && Data.Quests.Count>0)
                return Data.Quests[0];

            return new Quest();
        }

        /// <summary>
        /// Получаем текущую информацию о кисоке
        /// </summary>
        /// <returns></returns>
        public static Info GetCurrentInfo()
        {
            if(Data.InfoList!=null && Data.InfoList.Count>0)
                return Data.InfoList[0];

            return new Info();
        }

        /// <summary>
        /// Получаем данные о разработчике
        /// </summary>
        /// <returns></returns>
        public static Developer GetCurrentDeveloper()
        {
            if(Data.DeveloperList!=null && Data.DeveloperList.Count>0)
                return Data.DeveloperList[0];

            return new Developer();
        }
    }
}
