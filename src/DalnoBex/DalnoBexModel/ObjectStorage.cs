/*
 * Keeps string values in the ObjectStorage table, keyed by class, name and owner, and each call
 * opens its own practice connection. Load and Enumerate read values, and Delete removes one key.
 * Save and Update write inside a serializable transaction, stamping the current user and time.
 * That transaction is ended with End(true) only on the paths that reach it.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Welnenix.DataAccessLayer;

namespace DalnoBex.DalnoBexModel
{
    /// <summary>
    /// Functions to save, load, update, create arbitrary name-string pair with namespace
    /// </summary>
    public static class ObjectStorage
    {
        /// <summary>
        /// Returns null when no row matches all three keys.
        /// </summary>
        public static string Load(string className, string valName, string owner)
        {
            using (var con = DalnoBex.NewPracticeCon(true))
            using (var stmt = con.NewStmt())
            {
                stmt.AddPar("class", className);
                stmt.AddPar("valName", valName);
                stmt.AddPar("owner", owner);
                return stmt.Open("select [Data] from [ObjectStorage] where [Class] = @class and [Name] = @valName and [Owner] = @owner")
                    ? stmt.S("Data") : null;
            }
        }

        /// <summary>
        /// Being an iterator, nothing runs until enumeration starts. The connection stays open
        /// while rows are consumed and is disposed when the loop finishes or the enumerator is
        /// disposed. Rows come back sorted by name.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> Enumerate(string className, string owner)
        {
            using (var con = DalnoBex.NewPracticeCon(true))
            using (var s = con.NewStmt())
            {
                s.AddPar("className", className);
                s.AddPar("owner", owner);
                s.Open("select [Name],[Data] from [ObjectStorage] where [Class] = @className and [Owner] = @owner order by [Name]");
                while (s.Read())
                    yield return new KeyValuePair<string, string>(s.S("Name"), s.S("Data"));
            }
        }

        /// <summary>
        /// Insert fails on an existing key, Update fails on a missing one, and Both updates and
        /// falls back to inserting.
        /// </summary>
        public enum SaveMode { Insert, Update, Both };

        public static bool Save(string className, string valName, string owner, string currentUser, string data, SaveMode saveMode = SaveMode.Both)
        {
            using (var con = DalnoBex.NewPracticeCon(true))
            using (var tran = new DbTran(con, IsolationLevel.Serializable))
            using (var stmt = con.NewStmt())
            {
                // The starred names are the same three columns that identify a row in the lookups.
                var updateData = new object[] { "*Class", className, "*Name", valName, "*Owner", owner,
                    "LastUpdateUser",currentUser,"LastUpdated", DateTime.Now, "Data", data};

                // insert
                if (saveMode == SaveMode.Insert)
                {
                    stmt.AddPar("class", className);
                    stmt.AddPar("name", valName);
                    stmt.AddPar("owner", owner);
                    // An existing key makes Insert mode return false before the transaction is
                    // ended, without inserting.
                    if (stmt.Open("select [Id] from [ObjectStorage] where [Class] = @class and [Name] = @name and [Owner] = @owner"))
                        return false;
                    stmt.Insert("ObjectStorage", updateData);
                }
                else if (saveMode == SaveMode.Update)
                {
                    if (stmt.Update("ObjectStorage", updateData) == 0)
                        return false;
                }
                else
                {
                    // An update that affects no rows means the key is new, so it is inserted in
                    // the same serializable transaction.
                    if (stmt.Update("ObjectStorage", updateData) == 0)
                        stmt.Insert("ObjectStorage", updateData);
                }

                tran.End(true);
                return true;
            }
        }

        /// <summary>
        /// True when at least one row was deleted; this single statement runs without an explicit
        /// transaction.
        /// </summary>
        public static bool Delete(string className, string valName, string owner)
        {
            using (var con = DalnoBex.NewPracticeCon(true))
            using (var stmt = con.NewStmt())
            {
                stmt.AddPar("class", className);
                stmt.AddPar("name", valName);
                stmt.AddPar("owner", owner);
                return stmt.Exec("delete from [ObjectStorage] where [Class] = @class and [Name] = @name and [Owner] = @owner") != 0;
            }
        }

        /// <summary>
        /// Reads the current value, hands it to updateFunc and writes the result back by update or
        /// insert, all inside one serializable transaction. It returns true whenever no exception
        /// is thrown.
        /// </summary>
        public static bool Update(string className, string valName, string owner, string currentUser, Func<string, string> updateFunc)
        {
            using (var con = DalnoBex.NewPracticeCon(true))
            using (var tran = new DbTran(con, IsolationLevel.Serializable))
            using (var stmt = con.NewStmt())
            {
                stmt.AddPar("class", className);
                stmt.AddPar("valName", valName);
                stmt.AddPar("owner", owner);
                string orig = null;
                if (stmt.Open("select [Data] from [ObjectStorage] where [Class] = @class and [Name] = @valName and [Owner] = @owner"))
                    orig = stmt.S("Data");

                // updateFunc receives null for a key that does not exist yet.
                var updated = updateFunc(orig);
                var updateData = new object[] { "*Class", className, "*Name", valName, "*Owner", owner
                    ,"LastUpdateUser",currentUser,"LastUpdated", DateTime.Now, "Data", updated};


                if (stmt.Update("ObjectStorage", updateData) == 0)
                    stmt.Insert("ObjectStorage", updateData);

                tran.End(true);
                return true;
            }
        }
    }
}
