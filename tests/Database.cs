using System;
using System.IO;
using Maticsoft.DBUtility;
using Npgsql;
using Xunit;

namespace ShareBLL.Tests
{
    /// <summary>
    /// Empties the stand-in database and puts the rows of data.sql into it once for the run.
    /// </summary>
    public class Database
    {
        public Database()
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(DbHelperOra.connectionString))
            {
                connection.Open();
                new NpgsqlCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.sql")), connection).ExecuteNonQuery();
            }
        }
    }

    [CollectionDefinition("db")]
    public class DatabaseCollection : ICollectionFixture<Database>
    {
    }
}
