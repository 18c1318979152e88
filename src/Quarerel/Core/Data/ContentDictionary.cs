namespace Quarerel.Core.Data
{
    /// <summary>
    /// Словарь для более удобного хронения атрибутов на бекенде
    /// </summary>
    public class ContentDictionary
    {
        public ContentDictionary()
        {
        
        }
        /// <summary>
        /// One characteristic as a key-value pair. Position orders the list, with 0 at the top.
        /// </summary>
        public string Key { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Позиция характеристики в списке (0 - верх списка)
        /// </summary>
        public int Position{ get; set; }
    }
}
