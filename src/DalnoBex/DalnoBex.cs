/*
 * Creates connections to the database of the Practice connection string, using the provider
 * factory that its provider name selects. It also checks that the database can be reached by
 * opening one connection and disposing of it at once.
 */
using System.Configuration;
using System.Data.Common;
using Welnenix.DataAccessLayer;

namespace DalnoBex
{
	/// <summary>
	/// The practice database named by the program's config.
	/// </summary>
	public static class DalnoBex
	{
		public static DbCon NewPracticeCon(bool open)
		{
			var setting = ConfigurationManager.ConnectionStrings["Practice"];
			if (setting == null)
				throw new ConfigurationErrorsException("The Practice connection string is missing from the program's config.");
			var con = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection();
			con.ConnectionString = setting.ConnectionString;
			if (open)
				con.Open();
			return new DbCon(con, true);
		}

		public static void CheckDb()
		{
			try
			{
				using (NewPracticeCon(true)) { }
			}
			catch (System.Exception e)
			{
				// The caught exception is kept as the inner exception, so its details survive
				// under the added text.
				throw new System.Exception("Unable to connect to the practice database.\r\n\r\n" + e.Message, e);
			}
		}
	}
}
