namespace Quarerel.Core.Data
{
    using RestSharp.Deserializers;
    using RestSharp.Serializers;
    using RestSharp.Serialization.Json;
    using SQLite;
    using System.Collections.Generic;

    /// <summary>
    /// Стенд на конкурсе
    /// </summary>
    [Table("booth")]
    public class Booth : Table
    {
        public Booth()
        {
            
        }

        [PrimaryKey]
        public int Id { get; set; }

        [Indexed]
        /// <summary>
        /// Название стенда
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Короткое описание стенда
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Скрытая информация о стенде
        /// </summary>
        public string SecretInfo { get; set; }
        /// <summary>
        /// Расположение стенда
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Цвет шапки стенда
        /// </summary>
        public string HeaderColor { get; set; }
        /// <summary>
        /// Расположение Х на плане
        /// </summary>
        public float X { get; set; }
        /// <summary>
        /// Расположение Y на плане
        /// </summary>
        public float Y { get; set; }

        /// <summary>
        /// Длинна сектора оповещения блютуз биеконов относительно плана
        /// </summary>
        public float Width { get; set; }
        /// <summary>
        /// Ширина сектора оповещения блютуз биеконов относительно плана
        /// </summary>
        public float Height { get; set; }

        /// <summary>
        /// Сериализированные ид биконов
        /// </summary>
        public string SerializeBeaconIds { get; set; }
        /// <summary>
        /// Ид блютуз биконов
        /// </summary>
        [Ignore]
        [DeserializeAs(Name = "beacon")]
        public List<int> BeaconIds { get; set; }

        /// <summary>
        /// Сериализированные имена файлов изображения
        /// </summary>
        public string SerializeImages { get; set; }
        /// <summary>
        /// Имена файлов изображений
        /// </summary>
        [Ignore]
        public List<string> Images { get; set; }

        /// <summary>
        /// Сериализированный список характеристик стенда
        /// </summary>
        public string SerializeInfo { get; set; }
        /// <summary>
        /// Характеристики стенда
        /// </summary>
        [Ignore]
        public List<ContentDictionary> Info { get; set; }

        /// <summary>
        /// SQLite ignores the list properties, so they are written as JSON into the Serialize*
        /// columns before the row is stored. Load reverses this.
        /// </summary>
        public override void Save()
        {
            SerializeImages = new JsonSerializer().Serialize(Images);
            SerializeInfo = new JsonSerializer().Serialize(Info);
            SerializeBeaconIds = new JsonSerializer().Serialize(BeaconIds);
            base.Save();
        }

        /// <summary>
        /// Получаем весь список стендов из локальной базы
        /// </summary>
        /// <returns></returns>
        public static List<Booth> Load()
        {
            // Rebuilds each [Ignore] list from its JSON column. Rows written through Save have
            // those columns filled.
            using var connection = DataManager.Manager.Connect;
            var query = connection.Table<Booth>();
            List<Booth> resList = new List<Booth>();

            foreach (var item in query)
            {
                item.Images = new JsonDeserializer().Deserialize<List<string>>(new MyResponse(item.SerializeImages));
                item.Info = new JsonDeserializer().Deserialize<List<ContentDictionary>>(new MyResponse(item.SerializeInfo));
                item.BeaconIds = new JsonDeserializer().Deserialize<List<int>>(new MyResponse(item.SerializeBeaconIds));
                resList.Add(item);
            }

            return resList;
        }

        /// <summary>
        /// Searches the in-memory dictionary rather than the database, so Dictionary.Data must
        /// already be loaded. Returns null when no stand has the id.
        /// </summary>
        public static Booth LocalLoad(int id)
        {
            foreach (var item in Dictionary.Data.Booths)
            {
                if (item.Id == id)
                    return item;
            }

            return null;
        }
        /// <summary>
        /// The first stand that lists the beacon wins, so a beacon shared by two stands maps only
        /// to the earlier one. BeaconIds must be non-null for every stand that is scanned.
        /// </summary>
        public static Booth LocalLoadByBeaconId(int id)
        {
            foreach (var item in Dictionary.Data.Booths)
            {
                foreach (var bid in item.BeaconIds) {
                    if (bid == id)
                        return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Stands follow the order of the active beacon list. A stand with two active beacons is
        /// added twice. The result is an empty array when no beacon is active or none maps to a
        /// stand.
        /// </summary>
        public static Booth[] GetActiveBooth() {
           Beacon[]  ActiveBeacons = BeaconActivity.SortableActiveBeaconList;
            List<Booth> resBoot = new List<Booth>();
            if (ActiveBeacons != null)
            {
                foreach (Beacon beacon in ActiveBeacons)
                {
                    Booth b = LocalLoadByBeaconId(beacon.Id);
                    if(b!=null)
                        resBoot.Add(b);
                }
            }

            return resBoot.ToArray();
        }
    }
}
