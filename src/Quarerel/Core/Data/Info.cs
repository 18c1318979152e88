/*
 * Maps the "info" table of general contest information. Its two ContentDictionary lists carry
 * [Ignore] and are kept as JSON strings: Save serializes Dictionary and Subject into
 * SerializeDictionary and SerializeSubjects before the base insert-or-replace, and Load parses
 * them back for every row through MyResponse. LocalLoad searches Dictionary.Data.InfoList in
 * memory rather than the database.
 */
namespace Quarerel.Core.Data
{
    using RestSharp.Deserializers;
    using RestSharp.Serializers;
    using RestSharp.Serialization.Json;
    using SQLite;
    using System.Collections.Generic;

    /// <summary>
    /// Общая информация о конкурсе
    /// </summary>
    [Table("info")]
    public class Info : Table
    {
        public Info()
        {
            
        }
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Название
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Короткое описание
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Телефон для связи
        /// </summary>
        public string Phone { get; set; }
        /// <summary>
        /// Email админа
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Сайт конкурса
        /// </summary>
        public string Site { get; set; }

        /// <summary>
        /// Список характеристик
        /// </summary>
        [Ignore]
        public List<ContentDictionary> Dictionary { get; set; }

        /// <summary>
        /// Persisted only through SerializeSubjects.
        /// </summary>
        [Ignore]
        public List<ContentDictionary> Subject { get; set; }

        /// <summary>
        /// Сериализированный список характеристик
        /// </summary>
        public string SerializeDictionary { get; set; }

        /// <summary>
        /// Сериализированный список тем
        /// </summary>
        public string SerializeSubjects { get; set; }

        public override void Save()
        {
            // Serialization must come before base.Save, because only the string columns reach the
            // table.
            SerializeDictionary = new JsonSerializer().Serialize(Dictionary);
            SerializeSubjects = new JsonSerializer().Serialize(Subject);
            base.Save();
        }

        /// <summary>
        /// Получаем весь список информации из локальной базы
        /// </summary>
        /// <returns></returns>
        public static List<Info> Load()
        {
            using var connection = DataManager.Manager.Connect;
            var query = connection.Table<Info>();
            List<Info> resList = new List<Info>();

            foreach (var item in query)
            {
                // MyResponse wraps the stored string so RestSharp's JsonDeserializer can read it
                // as a response's Content.
                item.Dictionary = new JsonDeserializer().Deserialize<List<ContentDictionary>>(new MyResponse(item.SerializeDictionary));
                item.Subject = new JsonDeserializer().Deserialize<List<ContentDictionary>>(new MyResponse(item.SerializeSubjects));
                resList.Add(item);
            }

            return resList;
        }

        public static Info LocalLoad(int id)
        {
            // Fully qualified because inside Info the name Dictionary resolves to this class's
            // property, not the Dictionary type.
            foreach (var item in Quarerel.Core.Data.Dictionary.Data.InfoList)
            {
                // The first matching id wins; null is returned when none matches.
                if (item.Id == id)
                    return item;
            }

            return null;
        }
    }
}
