/*
 * Runs SQL on a DbCon's connection and current transaction, collecting named parameters beforehand
 * and reading every query result fully into memory. Parameters added with AddPar go into each
 * command. Open, Exec and ExecSp then move them to LastPars, so the next statement starts empty
 * unless RebindPars brings them back. ReOpen and ReExec run the Prepare'd SQL with the current
 * list and do not consume it. A query keeps its column names and all its rows; Read steps through
 * the rows, and the typed getters read the current one. Insert and Update build their SQL from
 * column/value pairs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace Welnenix.DataAccessLayer
{
	/// <summary>
	/// A statement on a DbCon: named parameters, queries read into memory row by row, and the
	/// insert/update helpers the modules use.
	/// </summary>
	public class DbStmt : IDisposable
	{
		private DbCon Con;
		private DbCon.LogMethod Log;
		/// <summary>
		/// Set only while a command executes, so Cancel has something to stop; null otherwise.
		/// </summary>
		private DbCommand Running;

		private List<DbParameter> Pars = new List<DbParameter>();
		/// <summary>
		/// Parameters of the last consuming call, kept for RebindPars.
		/// </summary>
		private List<DbParameter> LastPars = new List<DbParameter>();
		private string PreparedSql;

		/// <summary>
		/// Column name to index, case-insensitive; when a result repeats a name, the first column
		/// keeps it.
		/// </summary>
		private Dictionary<string, int> Fields = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		private List<object[]> Rows = new List<object[]>();
		private int RowIx;
		/// <summary>
		/// True after a query returns rows, so the first Read stays on row 0 instead of advancing.
		/// </summary>
		private bool ReadPending;

		public DbStmt(DbCon con, DbCon.LogMethod log, DbTransaction tran)
		{
			Con = con;
			Log = log;
		}

		public void Dispose()
		{
			Close();
		}

		#region Parameters

		public void AddPar(string name, object value)
		{
			// A name already added gets its value replaced, so adding a name twice keeps one
			// parameter.
			var par = Pars.FirstOrDefault(p => p.ParameterName == "@" + name);
			if (par == null)
			{
				par = Con.GetDbCon().CreateCommand().CreateParameter();
				par.ParameterName = "@" + name;
				Pars.Add(par);
			}
			// Null becomes DBNull, and a char becomes a one-character string.
			par.Value = value == null ? DBNull.Value : value is char ? value.ToString() : value;
		}

		public void SetPar(string name, object value)
		{
			if (!HasPar(name))
				throw new KeyNotFoundException(string.Format("DbStmt:SetPar - parameter '{0}' not found", name));
			AddPar(name, value);
		}

		public bool HasPar(string name)
		{
			return Pars.Any(p => p.ParameterName == "@" + name);
		}

		public void RebindPars()
		{
			// Restores what the last Open, Exec or ExecSp consumed, dropping any parameters added
			// since.
			Pars = LastPars;
			LastPars = new List<DbParameter>();
		}

		#endregion

		#region Execution

		public bool Open(string sql)
		{
			try
			{
				return Query(sql, CommandType.Text);
			}
			finally
			{
				// Parameters are consumed even when the query throws.
				ConsumePars();
			}
		}

		/// <summary>
		/// Uses the current parameter list, which the last Open or Exec emptied; add parameters or
		/// call RebindPars first if the SQL needs them.
		/// </summary>
		public bool ReOpen()
		{
			return Query(PreparedSql, CommandType.Text);
		}

		public void Prepare(string sql)
		{
			PreparedSql = sql;
		}

		public int Exec(string sql)
		{
			try
			{
				return NonQuery(sql, CommandType.Text);
			}
			finally
			{
				ConsumePars();
			}
		}

		public int ReExec()
		{
			return NonQuery(PreparedSql, CommandType.Text);
		}

		public int ExecSp(string name)
		{
			try
			{
				return NonQuery(name, CommandType.StoredProcedure);
			}
			finally
			{
				ConsumePars();
			}
		}

		public int Insert(string table, params object[] pairs)
		{
			var cols = new StringBuilder();
			var vals = new StringBuilder();
			// Pairs are column then value, and a leading * is stripped so Update's pair lists also
			// work here: Insert("T", "A", 1, "B", 2) gives insert into [T]([A],[B])
			// values(@p0,@p2).
			for (int i = 0; i < pairs.Length; i += 2)
			{
				string col = ((string)pairs[i]).TrimStart('*');
				AddPar("p" + i, pairs[i + 1]);
				cols.AppendFormat("{0}[{1}]", i == 0 ? "" : ",", col);
				vals.AppendFormat("{0}@p{1}", i == 0 ? "" : ",", i);
			}
			return Exec(string.Format("insert into [{0}]({1}) values({2})", table, cols, vals));
		}

		public int Update(string table, params object[] pairs)
		{
			var sets = new StringBuilder();
			var where = new StringBuilder();
			for (int i = 0; i < pairs.Length; i += 2)
			{
				string col = (string)pairs[i];
				AddPar("p" + i, pairs[i + 1]);
				// A * marks a key column for the where clause: Update("T", "*Id", 5, "Name", "x")
				// gives update [T] set [Name] = @p2 where [Id] = @p0; with no * column every row
				// of the table is updated.
				if (col.StartsWith("*"))
					where.AppendFormat("{0}[{1}] = @p{2}", where.Length == 0 ? "" : " and ", col.Substring(1), i);
				else
					sets.AppendFormat("{0}[{1}] = @p{2}", sets.Length == 0 ? "" : ",", col, i);
			}
			return Exec(string.Format("update [{0}] set {1}{2}", table, sets, where.Length == 0 ? "" : " where " + where));
		}

		/// <summary>
		/// Inserts the added parameters, each into the column of its name, or of the name paired
		/// with it in parColPairs (parameter name, column name, ...).
		/// </summary>
		public int InsertFromParameters(string table, params string[] parColPairs)
		{
			var colOf = new Dictionary<string, string>();
			for (int i = 0; i < parColPairs.Length; i += 2)
				colOf[parColPairs[i]] = parColPairs[i + 1];
			var cols = new StringBuilder();
			var vals = new StringBuilder();
			foreach (var par in Pars)
			{
				string name = par.ParameterName.Substring(1);
				// Each parameter's name without its @ is the column unless parColPairs maps it to
				// another.
				cols.AppendFormat("{0}[{1}]", cols.Length == 0 ? "" : ",", colOf.ContainsKey(name) ? colOf[name] : name);
				vals.AppendFormat("{0}{1}", vals.Length == 0 ? "" : ",", par.ParameterName);
			}
			return Exec(string.Format("insert into [{0}]({1}) values({2})", table, cols, vals));
		}

		public void Cancel()
		{
			Running?.Cancel();
		}

		/// <summary>
		/// Drops only the query result; parameters and the prepared SQL stay.
		/// </summary>
		public void Close()
		{
			Fields.Clear();
			Rows.Clear();
			RowIx = 0;
			ReadPending = false;
		}

		private void ConsumePars()
		{
			LastPars = Pars;
			Pars = new List<DbParameter>();
		}

		private DbCommand NewCommand(string sql, CommandType type)
		{
			Log?.Invoke(sql + "\r\n");
			var cmd = Con.GetDbCon().CreateCommand();
			cmd.CommandText = sql;
			cmd.CommandType = type;
			// A timeout of 0 lets the command run without limit.
			cmd.CommandTimeout = 0;
			// Commands join any transaction a DbTran has begun on the connection.
			cmd.Transaction = Con._Tran;
			// Each command gets copies of the parameters, so the stored list stays usable for
			// ReOpen and ReExec.
			foreach (var par in Pars)
			{
				var p = cmd.CreateParameter();
				p.ParameterName = par.ParameterName;
				p.Value = par.Value;
				cmd.Parameters.Add(p);
			}
			return cmd;
		}

		private bool Query(string sql, CommandType type)
		{
			// The previous result is dropped even if this query then fails.
			Close();
			using (var cmd = NewCommand(sql, type))
			{
				Running = cmd;
				try
				{
					using (var reader = cmd.ExecuteReader())
					{
						for (int i = 0; i < reader.FieldCount; ++i)
							if (!Fields.ContainsKey(reader.GetName(i)))
								Fields.Add(reader.GetName(i), i);
						while (reader.Read())
						{
							var row = new object[reader.FieldCount];
							reader.GetValues(row);
							Rows.Add(row);
						}
					}
				}
				finally
				{
					Running = null;
				}
			}
			// The return value tells whether any row came back; RowIx stays 0, so the first Read
			// of a while loop lands on that row.
			ReadPending = Rows.Count > 0;
			return Rows.Count > 0;
		}

		private int NonQuery(string sql, CommandType type)
		{
			Close();
			using (var cmd = NewCommand(sql, type))
			{
				Running = cmd;
				try
				{
					return cmd.ExecuteNonQuery();
				}
				finally
				{
					Running = null;
				}
			}
		}

		#endregion

		#region Rows

		public bool Read()
		{
			// After a query with 2 rows: the first Read clears ReadPending and stays on 0 (true),
			// the second moves to 1 (true), the third to 2 (false), and later calls stay at 2.
			if (ReadPending)
				ReadPending = false;
			else if (RowIx < Rows.Count)
				++RowIx;
			return RowIx < Rows.Count;
		}

		public bool IsEof
		{
			get { return RowIx >= Rows.Count; }
		}

		public bool HasFld(string name)
		{
			return Fields.ContainsKey(name);
		}

		public object O(string name, object def = null)
		{
			if (!Fields.ContainsKey(name))
				throw new KeyNotFoundException(string.Format("DbStmt - field '{0}' not found", name));
			if (IsEof)
				throw new InvalidOperationException("DbStmt - no current row");
			// Right after Open returns true RowIx is 0, so fields can be read before any Read.
			var val = Rows[RowIx][Fields[name]];
			return val == DBNull.Value ? def : val;
		}

		public string S(string name, string def = null)
		{
			// DBNull reaches here as null, which gives this method's def; the typed getters below
			// work the same way.
			var val = O(name);
			return val == null ? def : System.Convert.ToString(val);
		}

		public int I(string name, int def = 0)
		{
			var val = O(name);
			return val == null ? def : System.Convert.ToInt32(val);
		}

		public double F(string name, double def = 0)
		{
			var val = O(name);
			return val == null ? def : System.Convert.ToDouble(val);
		}

		public decimal D(string name, decimal def = 0)
		{
			var val = O(name);
			return val == null ? def : System.Convert.ToDecimal(val);
		}

		public DateTime T(string name, DateTime def = default(DateTime))
		{
			var val = O(name);
			return val == null ? def : System.Convert.ToDateTime(val);
		}

		#endregion
	}
}
