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
        private SqliteTransaction transaction;

        public new SQLiteTransaction BeginTransaction()
        {
            transaction = base.BeginTransaction();
            return new SQLiteTransaction(transaction);
        }

        /// <summary>
        /// The transaction begun on this connection while it is neither committed nor rolled back.
        /// </summary>
        internal SqliteTransaction OpenTransaction
        {
            get { return transaction != null && transaction.Connection != null ? transaction : null; }
        }
    }

    public class SQLiteTransaction
    {
        private readonly SqliteTransaction transaction;

        internal SQLiteTransaction(SqliteTransaction transaction)
        {
            this.transaction = transaction;
        }

        public void Commit()
        {
            transaction.Commit();
        }
    }

    /// <summary>
    /// Runs inside its connection's open transaction, as Microsoft.Data.Sqlite insists.
    /// </summary>
    public class SQLiteCommand : SqliteCommand
    {
        public override int ExecuteNonQuery()
        {
            JoinTransaction();
            return base.ExecuteNonQuery();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            JoinTransaction();
            return base.ExecuteDbDataReader(behavior);
        }

        private void JoinTransaction()
        {
            SQLiteConnection connection = Connection as SQLiteConnection;
            if (connection != null) Transaction = connection.OpenTransaction;
        }
    }

    public class SQLiteDataAdapter : DbDataAdapter
    {
        public SQLiteDataAdapter(SQLiteCommand command)
        {
            SelectCommand = command;
        }
    }
}
