// Stand-in for SQL Server, which can't be had here: EF6 keeps the database "Blog" in the SQLite file Blog.db
// in the working folder. System.Data.SQLite.EF6 writes the SQL (only its managed code), Microsoft.Data.Sqlite runs it.
namespace ConsoleApplication1
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.Entity;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    using System.Data.Entity.Migrations.Sql;
    using System.Data.SQLite.EF6;
    using System.Linq;
    using Microsoft.Data.Sqlite;

    public class SqliteConfiguration : DbConfiguration
    {
        public SqliteConfiguration()
        {
            var provider = "Microsoft.Data.Sqlite";
            SetProviderFactory(provider, SqliteFactory.Instance);
            SetProviderServices(provider, new SqliteServices());
            SetMigrationSqlGenerator(provider, () => new SqliteMigrationSqlGenerator());
            SetDefaultConnectionFactory(new SqliteConnectionFactory());
        }
    }

    public class SqliteConnectionFactory : IDbConnectionFactory
    {
        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            return new SqliteConnection("Data Source=" + nameOrConnectionString + ".db;Foreign Keys=True;Pooling=False");
        }
    }

    public class SqliteServices : DbProviderServices
    {
        public static readonly DbProviderServices SqlWriter = (DbProviderServices)((IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return new SqliteCommandDefinition(SqlWriter.CreateCommandDefinition(providerManifest, commandTree));
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return SqlWriter.GetProviderManifestToken(connection);
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlWriter.GetProviderManifest(manifestToken);
        }

        /// <summary>
        /// SQL Server's provider asks the server whether the database itself exists; this stub
        /// instead counts tables, so a file that holds no tables is reported as missing.
        /// </summary>
        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            using (var file = new SqliteConnection(connection.ConnectionString))
            {
                file.Open();
                return (long)new SqliteCommand("SELECT count(*) FROM sqlite_master WHERE type = 'table'", file).ExecuteScalar() > 0;
            }
        }

        /// <summary>
        /// SQL Server's provider creates the database here, but this body does nothing, and the
        /// SQLite file comes into being when a connection to it is opened.
        /// </summary>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
        }
    }

    public class SqliteCommandDefinition : DbCommandDefinition
    {
        private readonly DbCommandDefinition written;

        public SqliteCommandDefinition(DbCommandDefinition written)
        {
            this.written = written;
        }

        public override DbCommand CreateCommand()
        {
            var source = written.CreateCommand();
            var command = new SqliteCommand(source.CommandText.Replace("last_rows_affected()", "changes()"));
            foreach (DbParameter parameter in source.Parameters)
            {
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value);
            }
            return command;
        }
    }

    public class SqliteMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            var foreignKeys = migrationOperations.OfType<AddForeignKeyOperation>().ToList();
            return migrationOperations.SelectMany(o => Generate(o, foreignKeys, providerManifestToken)).Select(sql => new MigrationStatement { Sql = sql }).ToList();
        }

        private static IEnumerable<string> Generate(MigrationOperation operation, List<AddForeignKeyOperation> foreignKeys, string providerManifestToken)
        {
            // Only these five operation kinds produce SQL, and any other kind,
            // AddForeignKeyOperation included, yields nothing, unlike SQL Server's generator,
            // which writes SQL for each operation. Foreign keys appear only inside the CREATE
            // TABLE of their dependent table.
            switch (operation)
            {
                case CreateTableOperation table:
                    var columns = table.Columns
                        .Select(c => Name(c.Name) + (c.Type == PrimitiveTypeKind.String ? " nvarchar" : c.Type == PrimitiveTypeKind.Binary ? " blob" : " integer") + (c.IsNullable == false ? " NOT NULL" : ""))
                        .Concat(new[] { "PRIMARY KEY (" + Names(table.PrimaryKey.Columns) + ")" })
                        .Concat(foreignKeys.Where(k => k.DependentTable == table.Name)
                            .Select(k => "FOREIGN KEY (" + Names(k.DependentColumns) + ") REFERENCES " + Name(k.PrincipalTable) + (k.CascadeDelete ? " ON DELETE CASCADE" : "")));
                    yield return "CREATE TABLE " + Name(table.Name) + " (" + string.Join(", ", columns) + ")";
                    break;
                case CreateIndexOperation index:
                    yield return "CREATE INDEX " + IndexName(index) + " ON " + Name(index.Table) + " (" + Names(index.Columns) + ")";
                    break;
                case DropIndexOperation index:
                    yield return "DROP INDEX " + IndexName(index);
                    break;
                case DropTableOperation table:
                    yield return "DROP TABLE " + Name(table.Name);
                    break;
                case HistoryOperation history:
                    foreach (var tree in history.CommandTrees)
                    {
                        var command = SqliteServices.SqlWriter.CreateCommandDefinition(SqliteServices.SqlWriter.GetProviderManifest(providerManifestToken), tree).CreateCommand();
                        var sql = command.CommandText;
                        foreach (var parameter in command.Parameters.Cast<DbParameter>().Reverse())
                        {
                            var bytes = parameter.Value as byte[];
                            sql = sql.Replace(parameter.ParameterName, bytes != null ? "X'" + Convert.ToHexString(bytes) + "'" : "'" + parameter.Value.ToString().Replace("'", "''") + "'");
                        }
                        yield return sql;
                    }
                    break;
            }
        }

        private static string IndexName(IndexOperation index)
        {
            return Name(index.Table + "_" + index.Name);
        }

        private static string Name(string name)
        {
            return "[" + name.Replace("dbo.", "") + "]";
        }

        private static string Names(IEnumerable<string> names)
        {
            return string.Join(", ", names.Select(Name));
        }
    }
}
