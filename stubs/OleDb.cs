// Stand-in for Jet/OleDb (System.Data.OleDb): the .mdb files are SQLite files, opened through
// Mono.Data.Sqlite. Only the members the code calls. Schema: workdir/schema.sql. See README.
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection conn;

        /// <summary>
        /// "Provider=...;Data Source=X.mdb" 중 Data Source만 쓴다. \ 는 이 체제의 구분자로 바꾼다.
        /// </summary>
        public OleDbConnection(string connectionString)
        {
            string path = "";
            foreach (string part in connectionString.Split(';'))
                if (part.Trim().StartsWith("Data Source=", StringComparison.OrdinalIgnoreCase))
                    path = part.Trim().Substring(12).Replace('\\', Path.DirectorySeparatorChar);
            // Jet처럼 없는 파일은 열지 못한다 (빈 DB를 만들지 않음)
            conn = new SqliteConnection("Data Source=" + path + ";FailIfMissing=True");
        }

        public void Open() { conn.Open(); }

        public void Close() { conn.Close(); }
    }

    public class OleDbParameterCollection
    {
        internal List<object> values = new List<object>();

        /// <summary>
        /// Jet은 이름과 상관없이 더한 차례대로 ? 에 묶는다.
        /// </summary>
        public void AddWithValue(string name, object value) { values.Add(value); }
    }

    public class OleDbCommand
    {
        string sql;
        OleDbConnection connection;
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public OleDbCommand(string sql, OleDbConnection connection)
        {
            this.sql = sql;
            this.connection = connection;
        }

        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand cmd = new SqliteCommand(sql, connection.conn);
            foreach (object v in Parameters.values) cmd.Parameters.Add(new SqliteParameter(null, v));
            return new OleDbDataReader(cmd.ExecuteReader());
        }
    }

    public class OleDbDataReader
    {
        SqliteDataReader reader;
        bool onrow;

        internal OleDbDataReader(SqliteDataReader reader) { this.reader = reader; }

        public bool HasRows { get { return reader.HasRows; } }

        /// <summary>
        /// Jet처럼 Read()가 행을 찾지 못했으면 던진다.
        /// </summary>
        public object this[int i]
        {
            get
            {
                if (!onrow) throw new InvalidOperationException("No data exists for the row/column.");
                return reader[i];
            }
        }

        public bool Read() { return onrow = reader.Read(); }

        public void Close() { reader.Close(); }
    }
}
