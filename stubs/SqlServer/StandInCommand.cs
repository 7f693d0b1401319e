// Stand-in for SQL Server (ADO.NET provider wrapping Npgsql): a command translating its T-SQL to PostgreSQL on each execution.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    public sealed class StandInCommand : DbCommand
    {
        private readonly NpgsqlCommand holder = new NpgsqlCommand();   // keeps the caller's parameters
        private StandInConnection connection;
        private NpgsqlTransaction transaction;
        private volatile NpgsqlCommand running;

        public override string CommandText { get; set; } = "";
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override int CommandTimeout { get; set; } = 30;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get => connection;
            set => connection = (StandInConnection)value;
        }
        protected override DbTransaction DbTransaction
        {
            get => transaction;
            set => transaction = (NpgsqlTransaction)value;
        }
        protected override DbParameterCollection DbParameterCollection => holder.Parameters;
        protected override DbParameter CreateDbParameter() => new NpgsqlParameter();

        /// <summary>
        /// Prepare does nothing in this stub, whereas SqlCommand.Prepare prepares the command on
        /// the server.
        /// </summary>
        public override void Prepare() { }
        public override void Cancel() => running?.Cancel();

        public override int ExecuteNonQuery()
        {
            using (var c = Build())
                return c == null ? 0 : Run(c.ExecuteNonQuery);
        }

        public override object ExecuteScalar()
        {
            using (var c = Build())
                return c == null ? null : Run(c.ExecuteScalar);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var c = Build() ?? Build("do $$ begin end $$", new HashSet<string>());   // a no-op still yields a reader
            return Run(() => c.ExecuteReader(behavior));
        }

        private T Run<T>(Func<T> f)
        {
            try { return f(); }
            finally { running = null; }
        }

        private static string Name(DbParameter p) => (p.ParameterName ?? "").TrimStart('@').ToLowerInvariant();

        // The translated command, or null when the translation leaves nothing to execute.
        private NpgsqlCommand Build()
        {
            var used = new HashSet<string>();
            string sql;
            if (CommandType == CommandType.StoredProcedure)
            {
                string name = CommandText.Trim().Replace("[", "").Replace("]", "");
                if (name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase))
                    name = name.Substring(4);
                var args = new List<string>();
                foreach (NpgsqlParameter p in holder.Parameters)
                    if (used.Add(Name(p)))
                        args.Add("\"" + Name(p) + "\" => @" + Name(p));
                sql = "select * from " + name.ToLowerInvariant() + "(" + string.Join(", ", args) + ")";
            }
            else
                sql = TSql.Translate(CommandText, used);
            Log(CommandText, sql);
            return sql.Trim().Length == 0 ? null : Build(sql, used);
        }

        private NpgsqlCommand Build(string sql, HashSet<string> used)
        {
            var c = new NpgsqlCommand(sql, connection?.Inner, transaction) { CommandTimeout = CommandTimeout };
            foreach (NpgsqlParameter p in holder.Parameters)
            {
                if (!used.Remove(Name(p)))
                    continue;   // not referenced (or a duplicate name)
                var q = p.Clone();
                q.ParameterName = Name(p);
                // A parameter whose Value is null is sent here as a database NULL. SqlClient
                // instead treats it as not supplied, and the command fails.
                if (q.Value == null)
                    q.Value = DBNull.Value;
                if (q.Value is string)
                    q.NpgsqlDbType = NpgsqlDbType.Unknown;   // untyped: PostgreSQL infers text, int, date... from the context
                c.Parameters.Add(q);
            }
            running = c;
            return c;
        }

        private static readonly object logLock = new object();

        private static void Log(string original, string translated)
        {
            string file = Environment.GetEnvironmentVariable("SQLSTANDIN_LOG");
            if (string.IsNullOrEmpty(file))
                return;
            lock (logLock)
                File.AppendAllText(file, "-- T-SQL:\n" + original + "\n-- PostgreSQL:\n" + translated + "\n\n");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                holder.Dispose();
            base.Dispose(disposing);
        }
    }
}
