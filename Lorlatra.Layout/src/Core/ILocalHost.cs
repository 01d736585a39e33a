using System;
using System.Collections.Generic;

namespace Lorlatra.Layout.Core
{
    /// <summary>
    /// Table-addressed storage; the table names come from LocalConfiguration. The bool results
    /// report success.
    /// </summary>
    public interface ILocalHost
    {
        /// <summary>
        /// Insert a model to the database
        /// </summary>
        bool Insert<T>(T model, string table);

        /// <summary>
        /// Update a model in the database
        /// </summary>
        bool Update<T>(T model, string table);
        
        /// <summary>
        /// Retrieve all models of the table.
        /// </summary>
        IList<T> GetList<T>(string table);
        T Get<T>(Guid id, string table);
        bool Remove<T>(Guid id, string table);
    }
}
