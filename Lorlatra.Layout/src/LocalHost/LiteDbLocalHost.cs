/*
 * Stores and reads models as LiteDB documents in one database file under the local application
 * data folder. Each operation opens the database, works on the named collection and disposes it
 * again, so no connection is kept between calls. Every failure is caught and reported through the
 * return value instead of an exception.
 */
using Lorlatra.Layout.Core;
using LiteDB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lorlatra.Layout.LocalHost
{
    public class LiteDbLocalHost : ILocalHost
    {
        /// <summary>
        /// Resolved on every access, so each call builds the path afresh.
        /// </summary>
        private string BasePath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData); }
        }

        private string DbPath
        {
            get { return Path.Combine(BasePath, "localhost.db"); }
        }

        /// <summary>
        /// Returns true when no exception was thrown and false on any failure, such as an
        /// unreadable file or a duplicate id.
        /// </summary>
        public bool Insert<T>(T model, string table)
        {
            try
            {
                using (var db = new LiteDatabase(DbPath))
                {
                    var collection = db.GetCollection<T>(table);
                    collection.Insert(model);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True only means the call did not throw; the result of LiteDB's Update is not checked.
        /// </summary>
        public bool Update<T>(T model, string table)
        {
            try
            {
                using (var db = new LiteDatabase(DbPath))
                {
                    var collection = db.GetCollection<T>(table);
                    collection.Update(model);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// T selects the collection's type mapping; the document is looked up by the Guid, which is
        /// converted to a LiteDB key.
        /// </summary>
        public bool Remove<T>(Guid id, string table)
        {
            try
            {
                using (var db = new LiteDatabase(DbPath))
                {
                    var collection = db.GetCollection<T>(table);
                    collection.Delete(id);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The results are copied into a list before the database is disposed. Null means failure,
        /// while an empty list means an empty collection.
        /// </summary>
        public IList<T> GetList<T>(string table)
        {
            try
            {
                using (var db = new LiteDatabase(DbPath))
                {
                    var collection = db.GetCollection<T>(table);

                    return collection.FindAll().ToList();
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns default, which is null for reference types, both on failure and when no document
        /// has that id.
        /// </summary>
        public T Get<T>(Guid id, string table)
        {
            try
            {
                using (var db = new LiteDatabase(DbPath))
                {
                    var collection = db.GetCollection<T>(table);

                    return collection.FindById(id);
                }
            }
            catch
            {
                return default;
            }
        }
    }
}
