// Stand-in for System.Data.OracleClient, whose provider needs Oracle's client libraries (OCI),
// which cannot be had here. It holds only the members that ShareMethod and DbHelperOra call and
// hands each statement to PostgreSQL through Npgsql, behaving as Oracle does where the library's
// code relies on it: result column names come back upper-case, parameters bind by name (with
// their ':' prefix) and only those that the statement names, VarChar values are sent with no
// type of their own so that the server converts them as Oracle does, and an empty string is sent
// as null, as Oracle reads a zero-length string.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace System.Data.OracleClient
{
    public enum OracleType
    {
        VarChar
    }

    public sealed class OracleParameter
    {
        public OracleParameter()
        {
        }

        public OracleParameter(string name, OracleType oracleType)
        {
            ParameterName = name;
        }

        public OracleParameter(string name, OracleType oracleType, int size)
            : this(name, oracleType)
        {
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    public sealed class OracleParameterCollection : List<OracleParameter>
    {
    }

    public sealed class OracleConnection : IDisposable
    {
        internal readonly NpgsqlConnection Inner;

        public OracleConnection(string connectionString)
        {
            Inner = new NpgsqlConnection(connectionString);
        }

        public void Open()
        {
            Inner.Open();
        }

        public OracleTransaction BeginTransaction()
        {
            return new OracleTransaction(Inner.BeginTransaction());
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public sealed class OracleTransaction
    {
        internal readonly NpgsqlTransaction Inner;

        internal OracleTransaction(NpgsqlTransaction inner)
        {
            Inner = inner;
        }

        public void Commit()
        {
            Inner.Commit();
        }

        public void Rollback()
        {
            Inner.Rollback();
        }
    }

    public sealed class OracleCommand
    {
        private readonly OracleParameterCollection parameters = new OracleParameterCollection();

        public OracleConnection Connection { get; set; }

        public OracleTransaction Transaction { get; set; }

        public string CommandText { get; set; }

        public OracleParameterCollection Parameters
        {
            get { return parameters; }
        }

        public int ExecuteNonQuery()
        {
            using (NpgsqlCommand command = ToNpgsql())
            {
                return command.ExecuteNonQuery();
            }
        }

        internal NpgsqlCommand ToNpgsql()
        {
            NpgsqlCommand command = new NpgsqlCommand(CommandText, Connection.Inner, Transaction == null ? null : Transaction.Inner);
            foreach (OracleParameter parameter in parameters)
            {
                string name = (parameter.ParameterName ?? "").TrimStart(':');
                // Oracle binds by name and ignores what the statement does not name.
                if (name.Length == 0 || !Regex.IsMatch(CommandText, ":" + Regex.Escape(name) + @"\b"))
                    continue;
                bool isNull = parameter.Value == null || "".Equals(parameter.Value);
                command.Parameters.Add(new NpgsqlParameter(name, NpgsqlDbType.Unknown) { Value = isNull ? DBNull.Value : parameter.Value });
            }
            return command;
        }
    }

    public sealed class OracleDataAdapter
    {
        private readonly OracleCommand selectCommand;

        public OracleDataAdapter(OracleCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            using (NpgsqlCommand command = selectCommand.ToNpgsql())
            {
                int rows = new NpgsqlDataAdapter(command).Fill(dataSet, srcTable);
                // Oracle folds unquoted names to upper case; PostgreSQL folds them to lower case.
                foreach (DataColumn column in dataSet.Tables[srcTable].Columns)
                    column.ColumnName = column.ColumnName.ToUpperInvariant();
                return rows;
            }
        }
    }
}
