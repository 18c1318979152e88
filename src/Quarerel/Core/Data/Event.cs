namespace Quarerel.Core.Data
{
    using SQLite;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Событие на конкурсе
    /// </summary>
    [Table("event")]
    public class Event : Table
    {
        public Event()
        {

        }
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Название ивента
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Короткое описание ивента
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Начало ивента
        /// </summary>
        public DateTime TimeStart { get; set; }
        /// <summary>
        /// Окончание ивента
        /// </summary>
        public DateTime TimeEnd { get; set; }

        /// <summary>
        /// Лого ивента
        /// </summary>
        public string Logo { get; set; }

        /// <summary>
        /// Ид комнаты
        /// </summary>
        public int RoomId { get; set; }

        /// <summary>
        /// Получаем весь список ивент из локальной базы
        /// </summary>
        /// <returns></returns>
        public static List<Event> Load()
        {
            using var connection = DataManager.Manager.Connect;
            var query = connection.Table<Event>();
            List<Event> resList = new List<Event>();

            foreach (var item in query)
            {
                resList.Add(item);
            }

            return resList;
        }

        /// <summary>
        /// Returns the event running in the room at currentTime. Both bounds are exclusive, so an
        /// event starting exactly at currentTime does not match. If events overlap, the first
        /// listed wins. Returns null when nothing is running.
        /// </summary>
        public static Event LocalLoad(int roomId, DateTime currentTime)
        {
            foreach (var item in Dictionary.Data.Events)
            {
                if (item.RoomId == roomId && item.TimeStart < currentTime && item.TimeEnd > currentTime)
                    return item;
            }

            return null;
        }

    }
}
