using System;
using System.Data;

namespace Welnenix.DataAccessLayer
{
	/// <summary>
	/// A transaction on a DbCon: begun on construction, rolled back on Dispose unless ended.
	/// </summary>
	public class DbTran : IDisposable
	{
		private DbCon Con;

		public DbTran(DbCon con, IsolationLevel level = IsolationLevel.ReadCommitted)
		{
			Con = con;
			Begin(level);
		}

		public void Begin(IsolationLevel level)
		{
			Con._Tran = Con.GetDbCon().BeginTransaction(level);
		}

		public void End(bool commit)
		{
			var tran = Con._Tran;
			if (tran == null)
				return;
			// Con._Tran is cleared before Commit or Rollback, so if either throws, a later End or
			// Dispose finds no transaction and returns.
			Con._Tran = null;
			if (commit)
				tran.Commit();
			else
				tran.Rollback();
			tran.Dispose();
		}

		public void Dispose()
		{
			if (Con != null && Con.GetDbCon() != null)
				End(false);
			Con = null;
		}
	}
}
