// Stand-in for SQL Server (ADO.NET provider wrapping Npgsql): the provider factory registered in DbProviderFactories.
using System.Data.Common;
using Npgsql;

namespace SqlServerStandIn
{
    public sealed class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection() => new StandInConnection();
        public override DbCommand CreateCommand() => new StandInCommand();
        public override DbParameter CreateParameter() => new NpgsqlParameter();
    }
}
