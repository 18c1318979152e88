/*
 * Locates the SQLite database file in the personal folder and prepares the core data. The static
 * constructor creates tables for all eight entity types before the class is first used. Init sets
 * up the device info and then loads images, the dictionary from the init file and beacon tracking,
 * in that order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SQLite;
using RestSharp;
using Quarerel.Core.Data;

namespace Quarerel.Core
{
    public class DataManager
    {
        public const string Filename = "db.db3";

        public static DeviceInfo MainInfo;

        public DataManager() { }

        /// <summary>
        /// Each access creates a new manager and each Connect opens a new connection; callers get
        /// no shared connection and close the one they open.
        /// </summary>
        public static DataManager Manager
        {
            get { return new DataManager(); }
        }

        public SQLiteConnection Connect
        {
            get { return new SQLiteConnection(GetFilePath(Filename)); }
        }

        static DataManager() {
            CreateTables();
        }

        /// <summary>
        /// The connection opened here is disposed when the method ends, through the using
        /// declaration.
        /// </summary>
        public static void CreateTables()
        {
            using var connection = Manager.Connect;
            connection.CreateTable<Booth>();
            connection.CreateTable<Room>();
            connection.CreateTable<Event>();
            connection.CreateTable<Quest>();
            connection.CreateTable<UserQuest>();
            connection.CreateTable<Info>();
            connection.CreateTable<Developer>();
            connection.CreateTable<Beacon>();
        }

        public static void Init(string uuid, string initFilePath, string info, DateTime Date)
        {
            // MainInfo is set first because later code, such as BelvaviaApi.SetCode, reads the
            // uuid and info from it.
            MainInfo = DeviceInfo.Check(uuid, info);
            Image.Init();
            Dictionary.Load(initFilePath, Date);
            BeaconActivity.Init();
        }

        /// <summary>
        /// For "db.db3" the result is that file name combined with the path of the personal folder.
        /// </summary>
        public string GetFilePath(string _filename)
        {
            string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal); // Documents folder
            return Path.Combine(documentsPath, _filename);
        }
    }
}
