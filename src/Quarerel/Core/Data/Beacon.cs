/*
 * Maps the "beacon" table to Bluetooth beacons and resolves scanned identifiers against the
 * in-memory list in Dictionary.Data.BeaconList. Load reads every row from the local database.
 * GetLocalBeacon matches on Uuid, Major and Minor; the overload with an accuracy also stores the
 * reading on the matched instance and classifies it into a DistanceType. Distance and Accuracy
 * carry [Ignore], so they exist only in memory.
 */
namespace Quarerel.Core.Data
{
    using SQLite;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Блютуз бикон
    /// </summary>
    [Table("beacon")]
    public class Beacon : Table
    {
        public enum DistanceType { None,Far,Near,Immediate }
        public Beacon()
        {
            
        }

        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Uuid
        /// </summary>
        public string Uuid { get; set; }

        /// <summary>
        /// Мажор
        /// </summary>
        public int Major { get; set; }

        /// <summary>
        /// Минор
        /// </summary>
        public int Minor { get; set; }

        /// <summary>
        /// Расположение Х
        /// </summary>
        public float X { get; set; }
        /// <summary>
        /// Расположение Y
        /// </summary>
        public float Y { get; set; }

        /// <summary>
        /// Дистанция до бикона
        /// </summary>
        [Ignore]
        public DistanceType Distance { get; set; }

        /// <summary>
        /// Not persisted; written by GetLocalBeacon and read by setDistanceType.
        /// </summary>
        [Ignore]
        public double Accuracy { get; set; }

        /// <summary>
        /// Получаем весь список биконов из локальной базы
        /// </summary>
        /// <returns></returns>
        public static List<Beacon> Load()
        {
            using var connection = DataManager.Manager.Connect;
            var query = connection.Table<Beacon>();
            List<Beacon> resList = new List<Beacon>();

            foreach (var item in query)
            {
                resList.Add(item);
            }

            return resList;
        }

        public static Beacon GetLocalBeacon(string uuid, int major, int minor, double accuracy)
        {
            foreach (var item in Dictionary.Data.BeaconList)
            {
                if (item.Major == major &&  item.Minor == minor &&  item.Uuid == uuid)
                {
			// A reported -1 becomes 1000, the value AvalibleBeacon.setAccuracy treats as invalid;
			// it also falls past every threshold, so Distance stays None.
			if (accuracy == -1) {		
				accuracy = 1000;
			}
                    // The shared instance in BeaconList is changed in place, so every holder of it
                    // sees the new accuracy and distance.
                    item.Accuracy = accuracy;
                    item.setDistanceType();
                    return item;
                }
            }

            return null;
        }
        public static Beacon GetLocalBeacon(string uuid, int major, int minor)
        {
            foreach (var item in Dictionary.Data.BeaconList)
            {
                if (item.Major == major && item.Minor == minor && item.Uuid == uuid) 
                {
                    return item;
                }
            }

            return null;
        }
        public void setDistanceType() {
            Distance = DistanceType.None;
            // Thresholds are strict and checked in ascending order: 0.5 is Immediate, 1 and 4.9
            // are Near, 5 is Far, and 50 or more stays None.
            if (Accuracy < 1)
                Distance = DistanceType.Immediate;
            else if (Accuracy < 5)
                Distance = DistanceType.Near;
            else if (Accuracy < 50)
                Distance = DistanceType.Far;
        }

        /// <summary>
        /// Each distinct Uuid appears once, in the order it is first met in BeaconList.
        /// </summary>
        public static String[] GetProximityUuids()
        {
            List<String> resStrings = new List<string>();
            foreach (var bec in Dictionary.Data.BeaconList)
            {
                if (!resStrings.Contains(bec.Uuid))
                    resStrings.Add(bec.Uuid);
            }
            return resStrings.ToArray();
        }

    }
}
