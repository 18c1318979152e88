namespace Quarerel.Core.Data
{
    using RestSharp.Deserializers;
    using RestSharp.Serializers;
    using RestSharp.Serialization.Json;
    using SQLite;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Набор квестовых заданий
    /// </summary>
    [Table("quest")]
    public class Quest : Table
    {
        public Quest()
        {
            Status = 0;
        }
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Серия квеста
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Описание квеста
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Статус квеста
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Список квестовых заданий
        /// </summary>
        [Ignore]
        public List<QuestItem> Items { get; set; }

         /// <summary>
         /// Filled from user_quest by the dictionary loader and the item-complete handler, never
         /// from this table.
         /// </summary>
         [Ignore]
        public List<UserQuest> CompletedQuest { get; set; }

        public string SerializeItems { get; set; }

        /// <summary>
        /// Получаем весь список квестов из локальной базы
        /// </summary>
        /// <returns></returns>
        public static List<Quest> Load()
        {
            using var connection = DataManager.Manager.Connect;
            var query = connection.Table<Quest>();
            List<Quest> resList = new List<Quest>();

            foreach (var item in query)
            {
                item.Items = new JsonDeserializer().Deserialize<List<QuestItem>>(new MyResponse(item.SerializeItems));
                resList.Add(item);
            }

            return resList;
        }

        /// <summary>
        /// Items are not stored by SQLite, so they are kept as JSON in SerializeItems.
        /// </summary>
        public override void Save()
        {
            SerializeItems = new JsonSerializer().Serialize(Items);
            base.Save();
        }

        public static Quest LocalLoad(int id)
        {
            foreach (var item in Dictionary.Data.Quests)
            {
                if (item.Id == id)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Counts completion records that match an item of this quest. Two records for the same
        /// item count twice. For example, item 5 stored twice in a three-item quest gives 2. Items
        /// must be non-null once any record exists.
        /// </summary>
        public int Progress
        {
            get
            {
                var progress = 0;

                if (CompletedQuest != null && CompletedQuest.Count > 0)
                {
                    foreach (var cquest in CompletedQuest)
                    {
                        foreach (var item in Items)
                        {
                            if (cquest.QuestItemId == item.Id)
                            {
                                ++progress;
                                break;
                            }
                        }
                    }
                }

                return progress;
            }
        }
    }

    /// <summary>
    /// Квестовое задание
    /// </summary>
    public class QuestItem
    {
        public QuestItem()
        {

        }
        public int Id { get; set; }

        /// <summary>
        /// Название задания
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Описание задания
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Ид квеста
        /// </summary>
        public int QuestId { get; set; }
        /// <summary>
        /// Ид блютуз бикона
        /// </summary>
        public int BeaconId { get; set; }

        /// <summary>
        /// Ид стенда
        /// </summary>
        public int? BoothId { get; set; }

        /// <summary>
        /// Список картинок квеста (названий расположения картинок из файловой системы)
        /// </summary>
        public List<string> Images { get; set; }

        /// <summary>
        /// QuestId must name a quest in the loaded dictionary, because LocalLoad returns null
        /// otherwise.
        /// </summary>
        public bool IsCompleted()
        {
            Quest quest = Quest.LocalLoad(QuestId);

            if (quest.CompletedQuest != null)
            {
                foreach (var item in quest.CompletedQuest)
                {
                    if (item.QuestItemId == this.Id)
                        return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Сщхраняет завершенные квесты пользователем
    /// </summary>
    [Table("user_quest")]
    public class UserQuest : Table 
    {
        public UserQuest() { 
        
        }

        /// <summary>
        /// Nullable and auto-incremented, so a new record inserts with a generated id.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }

        /// <summary>
        /// Ид выполненного айтема квеста
        /// </summary>
        public int QuestItemId { get; set; }

        /// <summary>
        /// Ид квеста
        /// </summary>
        public int QuestId { get; set; }

        public DateTime Timestamp { get; set; }

        public int count { get; set; }

        /// <summary>
        /// Загружает список из бд по квестовому id
        /// </summary>
        /// <param name="questId"></param>
        /// <returns></returns>
        public static List<UserQuest> Load(int questId) {

            using var connection = DataManager.Manager.Connect;
            var query = connection.Table<UserQuest>().Where(p => p.QuestId == questId);
            List<UserQuest> resList = new List<UserQuest>();

            foreach (var item in query)
            {
                resList.Add(item);
            }

            return resList;
        }

        /// <summary>
        /// Сохраняет пройденый квест в дб
        /// </summary>
        /// <param name="QuestItemId"></param>
        /// <param name="QuestId"></param>
        public static void setProgress(int QuestItemId, int QuestId){
            // Every call adds a new row, so completing an item again stores a duplicate. The event
            // is raised after the save, so handlers that read user_quest see the new row.
            UserQuest uq = new UserQuest();
            uq.QuestId = QuestId;
            uq.QuestItemId = QuestItemId;
            uq.Timestamp = DateTime.UtcNow;
            uq.Save();
            BelvaviaApi.SessionEvents.OnQuestItemComplete(new QuestEventArgs(QuestId, QuestItemId));
        }
       
    }
}
