/*
 * Reads single values from the users row with id 4 through the ODBC data source named
 * mysql_csharp, one method per value, plus a constant greeting. Each method opens its own
 * connection, runs a fixed query, walks every returned row keeping only the last value read, and
 * closes the connection in a finally block, so no state is shared and the methods can be called in
 * any order. When the query returns no rows, each method returns the text "not correct". Values
 * are picked by column position, so the methods depend on the column order of the users table.
 */
using System;
using System.Data.Odbc;
using System.Web; 
using System.Web.Services; 
using System.Web.Services.Protocols;

namespace testService
{
    public class OdbcUserService 
    {
        public OdbcUserService()
        {
        }

        public string helloWorld()
        {
            return "Hello World"; 
        }

        public string getNickname()
        {
            // Stays the return value unless a row is read, so an empty result returns this text.
            string output = "not correct";
            // Only the nickname column is selected, which is why the reader below reads position
            // 0.
            string myDBQuery = "SELECT nickname FROM users WHERE id = 4";
            OdbcConnection MyDBConnection = new OdbcConnection("DSN=mysql_csharp");
            OdbcCommand DBCommand = new OdbcCommand(myDBQuery, MyDBConnection);

            OdbcDataReader DBReader;
            // Open sits outside the try, so if it throws, the finally is skipped and the exception
            // reaches the caller with nothing to close.
            MyDBConnection.Open();
            try
            {
                DBReader = DBCommand.ExecuteReader();
                // When several rows match, each pass overwrites output, so the last row's value is
                // returned.
                while (DBReader.Read()) 
                {
                    // The direct cast throws if the value is not a string, including a database
                    // NULL.
                    output = ((string)DBReader.GetValue(0));
                }
                DBReader.Close();
            }
            finally
            {
                // Runs even when the query, read or cast throws, so the connection is closed on
                // every path after Open succeeds.
                MyDBConnection.Close();
            }
            return output;
        }

        public string getPassword()
        {
            string output = "not correct";
            string myDBQuery = "SELECT * FROM users WHERE id = 4";
            OdbcConnection MyDBConnection = new OdbcConnection("DSN=mysql_csharp");
            OdbcCommand DBCommand = new OdbcCommand(myDBQuery, MyDBConnection);

            OdbcDataReader DBReader;
            MyDBConnection.Open();
            try
            {
                DBReader = DBCommand.ExecuteReader();
                while (DBReader.Read()) 
                {
                    // Position 2 of SELECT * is read, so this depends on the table's column order,
                    // and the cast throws on a non-string value.
                    output = ((string)DBReader.GetValue(2));
                }
                DBReader.Close();
            }
            finally
            {
                MyDBConnection.Close();
            }
            return output;
        }

        public string getNumSocks()
        {
            string output = "not correct";
            string myDBQuery = "SELECT * FROM users WHERE id = 4";
            OdbcConnection MyDBConnection = new OdbcConnection("DSN=mysql_csharp");
            OdbcCommand DBCommand = new OdbcCommand(myDBQuery, MyDBConnection);

            OdbcDataReader DBReader;
            MyDBConnection.Open();
            try
            {
                DBReader = DBCommand.ExecuteReader();
                // Convert.ToString accepts any column type, so a numeric value of 12 comes back as
                // "12" instead of failing a cast.
                while (DBReader.Read()) 
                {
                    //get 3
                    output = Convert.ToString((DBReader.GetValue(3)));
                }
                DBReader.Close();
            }
            finally
            {
                MyDBConnection.Close();
            }
            return output;
        }

        public string getFavNum()
        {
            string output = "not correct";
            string myDBQuery = "SELECT * FROM users WHERE id = 4";
            OdbcConnection MyDBConnection = new OdbcConnection("DSN=mysql_csharp");
            OdbcCommand DBCommand = new OdbcCommand(myDBQuery, MyDBConnection);

            OdbcDataReader DBReader;
            MyDBConnection.Open();
            try
            {
                DBReader = DBCommand.ExecuteReader();
                // Reads position 4 of SELECT * as text, the same way getNumSocks reads position 3.
                while (DBReader.Read()) 
                {
                    //get 4
                    output = Convert.ToString((DBReader.GetValue(4)));
                }
                DBReader.Close();
            }
            finally
            {
                MyDBConnection.Close();
            }
            return output;

        }

        /// <summary>
        /// Returns the name of the column at the zero-based index in SELECT *, not a value; for
        /// example, index 0 gives the first column's name. The name is the same for every row, but
        /// it is only read inside the row loop, so an empty result still returns "not correct". The
        /// index is passed to the reader unchecked.
        /// </summary>
        public string getLabel(int index)
        {
            string output = "not correct";
            string myDBQuery = "SELECT * FROM users WHERE id = 4";
            OdbcConnection MyDBConnection = new OdbcConnection("DSN=mysql_csharp");
            OdbcCommand DBCommand = new OdbcCommand(myDBQuery, MyDBConnection);

            OdbcDataReader DBReader;
            MyDBConnection.Open();
            try
            {
                DBReader = DBCommand.ExecuteReader();
                while (DBReader.Read()) 
                {
                    //get passed in index
                    output = Convert.ToString((DBReader.GetName(index)));
                }
                DBReader.Close();
            }
            finally
            {
                MyDBConnection.Close();
            }
            return output;
        }
    }
}
