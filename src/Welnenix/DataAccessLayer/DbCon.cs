/*
 * Wraps an ADO.NET DbConnection and creates DbStmt objects that share its logger and its current
 * transaction. The connection is opened here either from a provider name through
 * DbProviderFactories or from a supplied connection plus connection string, or it is taken as-is.
 * Disposal disposes the connection only when this object owns it, and it disposes statements
 * created with NewStmt(true).
 */
using System.IO;
using System.Data.Common;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Text;

namespace Welnenix.DataAccessLayer
{
	public class DbCon : IDisposable
	{
		public delegate void LogMethod( string sql );

		private LogMethod _LogMethod = null;
		private StreamWriter _LogWriter = null;

		private DbConnection Con = null;
		/// <summary>
		/// Each new statement is given the transaction held here at the moment it is created.
		/// </summary>
		public DbTransaction _Tran = null;
		private bool OwnConnection = false;

		private List<DbStmt> OwnedStmts;

		public DbCon( string providerName, string connectionString )
		{
			var factory = DbProviderFactories.GetFactory( providerName );
			Con = factory.CreateConnection();
			OwnConnection = true;
			Con.ConnectionString = connectionString;
			Con.Open();
		}

		/// <summary>
		/// Does not open the connection. The caller decides whether Dispose should close it.
		/// </summary>
		public DbCon( DbConnection connection, bool ownConnection )
		{
			Con = connection;
			OwnConnection = ownConnection;
		}

		public DbCon( DbConnection connection, string connectionString )
		{
			Con = connection;
			OwnConnection = true;
			Con.ConnectionString = connectionString;
			Con.Open();
		}

		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		/// <summary>
		/// Exceptions from each owned statement are swallowed, so one failing statement does not
		/// stop the rest being disposed.
		/// </summary>
		protected virtual void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( Con != null )
				{
					if ( OwnConnection )
						Con.Dispose();
					Con = null;
				}

				if ( OwnedStmts != null )
				{
					foreach ( var s in OwnedStmts )
					{
						try
						{
							s.Dispose();
						}
						catch ( Exception )
						{
						}
					}
				}
			}
		}

		public void SetLogger( LogMethod method )
		{
			_LogMethod = method;
		}

		/// <summary>
		/// Flushes after every logged text so the log stays current. The writer itself is not
		/// disposed here.
		/// </summary>
		public void SetLogger( StreamWriter writer )
		{
			_LogWriter = writer;
			_LogMethod = ( string sql ) =>
			{
				_LogWriter.Write( sql );
				_LogWriter.Flush();
			};
		}

		public DbStmt OpenStmt( string sql )
		{
			// A logger set after a statement is created does not reach that statement.
			DbStmt s = new DbStmt( this, _LogMethod, _Tran );
			s.Open( sql );
			return s;
		}

		public DbStmt ExecStmt( string sql )
		{
			DbStmt s = new DbStmt( this, _LogMethod, _Tran );
			s.Exec( sql );
			return s;
		}

		public DbStmt NewStmt(bool owned)
		{
			DbStmt s = new DbStmt( this, _LogMethod, _Tran );
			if (owned)
			{
				if ( OwnedStmts == null )
					OwnedStmts = new List<DbStmt>();
				OwnedStmts.Add(s);
			}
			return s;
		}

		public DbStmt NewStmt()
		{
			return NewStmt(false);
		}

		/// <summary>
		/// Doubles each single quote, for example O'Brien becomes O''Brien. A null argument throws
		/// NullReferenceException.
		/// </summary>
		public static string Esc(string s)
		{
			if (s.IndexOf('\'') == -1)
				return s;

			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; ++i)
			{
				if (s[i] == '\'')
					sb.Append(s[i]);
				sb.Append(s[i]);
			}

			return sb.ToString();
		}

		public DbConnection GetDbCon()
		{
			return Con;
		}
	}
}
