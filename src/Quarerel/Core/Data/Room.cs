/*
 * Maps the "room" table of contest rooms, keeping the beacon id list in a JSON string column. Save
 * serializes BeaconIds before the base insert-or-replace, and Load deserializes it for each row
 * read. LocalLoad finds, in Dictionary.Data.Rooms, the room whose list holds a given beacon id.
 */
namespace Quarerel.Core.Data
{
    using RestSharp.Deserializers;
    using RestSharp.Serializers;
    using RestSharp.Serialization.Json;
    using SQLite;
    using System.Collections.Generic;

    /// <summary>
    /// Комната на конкурсе
    /// </summary>
    [Table("room")]
    public class Room : Table
    {
        public Room()
        {

        }
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Название комнаты
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Короткое описание комнаты
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Адрес комнаты
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Сериализированный список id биеконов
        /// </summary>
        public string SerializeBeaconIds { get; set; }

        /// <summary>
        /// Список блютуз биеконов
        /// </summary>
        [Ignore]
        [DeserializeAs(Name = "beacon")]
        public List<int> BeaconIds { get; set; }

        public override void Save()
        {
            // Must come before base.Save, since BeaconIds has no column of its own.
            SerializeBeaconIds = new JsonSerializer().Serialize(BeaconIds);
            base.Save();
        }

        /// <summary>
        /// Получаем весь список комнат из локальной базы
        /// </summary>
        /// <returns></returns>
        public static List<Room> Load()
        {
            using var connection = DataManager.Manager.Connect;
            var query = connection.Table<Room>();
            List<Room> resList = new List<Room>();

            foreach (var item in query)
            {
                // The stored string is read through MyResponse's Content by RestSharp's JSON
                // deserializer.
                item.BeaconIds = new JsonDeserializer().Deserialize<List<int>>(new MyResponse(item.SerializeBeaconIds));
                resList.Add(item);
            }

            return resList;
        }

        /// <summary>
        /// The argument is a beacon id, not a room id; the first room in list order whose BeaconIds
        /// contain it is returned, or null when no room does.
        /// </summary>
        public static Room LocalLoad(int beaconId)
        {
            foreach (var item in Dictionary.Data.Rooms)
            {
                foreach (var bector in item.BeaconIds)
                {
                    if (bector == beaconId)
                        return item;
                }
            }

            return null;
        }
    }
}
