namespace Quarerel.Core.Data
{
    using SQLite;
    using System.Collections.Generic;

    /// <summary>
    /// Developer company contact data. GetCurrentDeveloper returns only the first row.
    /// </summary>
    [Table("developer")]
    public class Developer : Table
    {
        public Developer()
        {
            
        }
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Название компании
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Описание компании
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
        /// Сайт компании
        /// </summary>
        public string Site { get; set; }

        /// <summary>
        /// Получаем весь список разработчиков из локальной базы
        /// </summary>
        /// <returns></returns>
        public static List<Developer> Load()
        {
            // Only plain columns are involved, so rows are returned as read.
            using var connection = DataManager.Manager.Connect;
            var query = connection.Table<Developer>();
            List<Developer> resList = new List<Developer>();

            foreach (var item in query)
            {
                resList.Add(item);
            }

            return resList;
        }
    }
}
