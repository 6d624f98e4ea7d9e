// Replacement library for System.Data.SQLite, whose Linux build cannot open a file with a
// password: only the members that the program calls, handed on to Microsoft.Data.Sqlite with
// SQLite3 Multiple Ciphers, which encrypts the file with the password for real.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SQLite
{
    public class SQLiteConnectionStringBuilder
    {
        public string DataSource { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Connections are not pooled, as in System.Data.SQLite. A password goes to SQLite3
        /// Multiple Ciphers as the key parameter of a file URI, so the file is keyed as it opens:
        /// Microsoft.Data.Sqlite's own Password runs a statement before it sets the key, which an
        /// encrypted file refuses.
        /// </summary>
        public override string ToString()
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.Pooling = false;
            builder.DataSource = string.IsNullOrEmpty(Password) ? DataSource
                : "file:" + Uri.EscapeDataString(DataSource) + "?key=" + Uri.EscapeDataString(Password);
            return builder.ToString();
        }
    }

    public class SQLiteConnection : SqliteConnection
    {
        /// <summary>
        /// Begins the transaction in SQLite itself, as System.Data.SQLite does: every command of
        /// this connection runs in it until it is committed, and closing the connection rolls it
        /// back. (A transaction of Microsoft.Data.Sqlite would hook a callback into SQLite that
        /// crashes Mono when a connection left open is finalized at exit.)
        /// </summary>
        public new SQLiteTransaction BeginTransaction()
        {
            Run("BEGIN IMMEDIATE");
            return new SQLiteTransaction(this);
        }

        internal void Run(string sql)
        {
            using (SqliteCommand command = CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }
    }

    public class SQLiteTransaction
    {
        private readonly SQLiteConnection connection;

        internal SQLiteTransaction(SQLiteConnection connection)
        {
            this.connection = connection;
        }

        public void Commit()
        {
            connection.Run("COMMIT");
        }
    }

    public class SQLiteCommand : SqliteCommand
    {
    }

    public class SQLiteDataAdapter : DbDataAdapter
    {
        public SQLiteDataAdapter(SQLiteCommand command)
        {
            SelectCommand = command;
        }
    }
}
