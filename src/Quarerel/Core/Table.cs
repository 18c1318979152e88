/*
 * Base for mapped rows; Save inserts or replaces this object by primary key.
 */
namespace Quarerel.Core
{
    using SQLite;

    public abstract class Table
    {
        public virtual void Save()
        {
            using var connection = DataManager.Manager.Connect;
            connection.InsertOrReplace(this);
        }
    }
}
