// Stand-in for CoreLab.MySql, CoreLab's MySQL provider, which no registry serves.
// It holds only the members that testService calls and hands the work on to MySqlConnector.
using System.Data.Common;

namespace CoreLab.MySql
{
    public class MySqlConnection
    {
        internal readonly MySqlConnector.MySqlConnection connection = new MySqlConnector.MySqlConnection();

        public string ConnectionString
        {
            set
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = value;
                // CoreLab's own key (connect without a client library): MySqlConnector has none for it
                builder.Remove("Direct");
                connection.ConnectionString = builder.ConnectionString;
            }
        }

        public void Open()
        {
            connection.Open();
        }

        public void Close()
        {
            connection.Close();
        }
    }

    public class MySqlCommand
    {
        private readonly MySqlConnector.MySqlCommand command;

        public MySqlCommand(string commandText, MySqlConnection connection)
        {
            command = new MySqlConnector.MySqlCommand(commandText, connection.connection);
        }

        public MySqlDataReader ExecuteReader()
        {
            return new MySqlDataReader(command.ExecuteReader());
        }
    }

    public class MySqlDataReader
    {
        private readonly MySqlConnector.MySqlDataReader reader;

        internal MySqlDataReader(MySqlConnector.MySqlDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read()
        {
            return reader.Read();
        }

        public object GetValue(int i)
        {
            return reader.GetValue(i);
        }

        public string GetName(int i)
        {
            return reader.GetName(i);
        }

        public void Close()
        {
            reader.Close();
        }
    }
}
