/*
 * Publishes the users row with id 4 as ASP.NET web service methods, each returning one field as
 * text or, in getLabel, a column name. Every method builds the same connection string for a MySQL
 * server on the local host, opens a connection, runs SELECT * for that row, walks every row
 * keeping the last value, and closes the connection in a finally block. No state is shared between
 * calls, so they can run in any order. An empty result returns the text "not correct", and fields
 * are picked by column position, so the table's column order matters.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.Common;
using CoreLab.MySql;

namespace testService
{
    /// <summary>
    /// Only the methods marked WebMethod below are exposed to callers of the service.
    /// </summary>
    public class Service1 : System.Web.Services.WebService
    {
        private System.ComponentModel.IContainer components = null;

        public Service1()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent creates nothing, so components stays null, this branch is
            // skipped and only the base disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads position 1 of SELECT *, whereas OdbcUserService.getNickname selects the nickname
        /// column alone and reads position 0; both forms rely on where that column sits.
        /// </summary>
        [WebMethod]
        public string getNickname()
        {
            string output = "not correct";
            string myDBQuery = "SELECT * FROM users WHERE id = 4";
            // Points at port 3306 on the local host with pooling capped at 100 connections; every
            // method repeats this string, so a change must be made in each copy.
            String connectionString = 
                "User ID=mysql_csharp;" +
                "Password=;" +
                "Host=127.0.0.1;" +
                "Port=3306;" +
                "Database=test;" +
                "Direct=true;" +
                "Protocol=TCP;" +
                "Compress=false;" +
                "Pooling=true;" +
                "Min Pool Size=0;" +
                "Max Pool Size=100;" +
                "Connection Lifetime=0" ;
            MySqlConnection dbConnection = new CoreLab.MySql.MySqlConnection();
            dbConnection.ConnectionString = connectionString;
            // Open sits outside the try, so a failed connect throws straight to the caller and the
            // finally never runs.
            dbConnection.Open(); 
            try
            {
                MySqlCommand dbCommand = new MySqlCommand(myDBQuery, dbConnection);
                MySqlDataReader dbReader = dbCommand.ExecuteReader();
                // When several rows match, each pass overwrites output, so the last row's value is
                // returned.
                while (dbReader.Read())
                {
                    // The direct cast throws if the value is not a string, including a database
                    // NULL.
                    output = ((string)dbReader.GetValue(1));
                }
                dbReader.Close();
            }
            finally
            {
                // Runs even when the command, read or cast throws, so the connection is closed on
                // every path after Open succeeds.
                dbConnection.Close();
            }
            return output;
        }

        [WebMethod]
        public string getPassword()
        {
            string output = "not correct";
            string myDBQuery = "SELECT * FROM users WHERE id = 4";
            String connectionString = 
                "User ID=mysql_csharp;" +
                "Password=;" +
                "Host=127.0.0.1;" +
                "Port=3306;" +
                "Database=test;" +
                "Direct=true;" +
                "Protocol=TCP;" +
                "Compress=false;" +
                "Pooling=true;" +
                "Min Pool Size=0;" +
                "Max Pool Size=100;" +
                "Connection Lifetime=0" ;
            MySqlConnection dbConnection = new CoreLab.MySql.MySqlConnection();
            dbConnection.ConnectionString = connectionString;
            dbConnection.Open(); 
            try
            {
                MySqlCommand dbCommand = new MySqlCommand(myDBQuery, dbConnection);
                MySqlDataReader dbReader = dbCommand.ExecuteReader();
                while (dbReader.Read())
                {
                    // Position 2 is read with a string cast, so a non-string or NULL value makes
                    // the call throw.
                    output = ((string)dbReader.GetValue(2));
                }
                dbReader.Close();
            }
            finally
            {
                dbConnection.Close();
            }
            return output;
        }

        [WebMethod]
        public string getNumSocks()
        {
            string output = "not correct";
            string myDBQuery = "SELECT * FROM users WHERE id = 4";
            String connectionString = 
                "User ID=mysql_csharp;" +
                "Password=;" +
                "Host=127.0.0.1;" +
                "Port=3306;" +
                "Database=test;" +
                "Direct=true;" +
                "Protocol=TCP;" +
                "Compress=false;" +
                "Pooling=true;" +
                "Min Pool Size=0;" +
                "Max Pool Size=100;" +
                "Connection Lifetime=0" ;
            MySqlConnection dbConnection = new CoreLab.MySql.MySqlConnection();
            dbConnection.ConnectionString = connectionString;
            dbConnection.Open(); 
            try
            {
                MySqlCommand dbCommand = new MySqlCommand(myDBQuery, dbConnection);
                MySqlDataReader dbReader = dbCommand.ExecuteReader();
                while (dbReader.Read())
                {
                    // Convert.ToString turns a non-string value into text, so a stored 7 is
                    // returned as "7" instead of failing a cast.
                    output = Convert.ToString((dbReader.GetValue(3)));
                }
                dbReader.Close();
            }
            finally
            {
                dbConnection.Close();
            }
            return output;
        }

        [WebMethod]
        public string getFavNum()
        {
            string output = "not correct";
            string myDBQuery = "SELECT * FROM users WHERE id = 4";
            String connectionString = 
                "User ID=mysql_csharp;" +
                "Password=;" +
                "Host=127.0.0.1;" +
                "Port=3306;" +
                "Database=test;" +
                "Direct=true;" +
                "Protocol=TCP;" +
                "Compress=false;" +
                "Pooling=true;" +
                "Min Pool Size=0;" +
                "Max Pool Size=100;" +
                "Connection Lifetime=0" ;
            MySqlConnection dbConnection = new CoreLab.MySql.MySqlConnection();
            dbConnection.ConnectionString = connectionString;
            dbConnection.Open(); 
            try
            {
                MySqlCommand dbCommand = new MySqlCommand(myDBQuery, dbConnection);
                MySqlDataReader dbReader = dbCommand.ExecuteReader();
                while (dbReader.Read())
                {
                    // Reads position 4 as text, the same way getNumSocks reads position 3.
                    output = Convert.ToString((dbReader.GetValue(4)));
                }
                dbReader.Close();
            }
            finally
            {
                dbConnection.Close();
            }
            return output;
        }
        
        /// <summary>
        /// Returns a column name, not a value: index 0 gives the name of the first column of SELECT
        /// *. The index is passed to the reader unchecked.
        /// </summary>
        [WebMethod]
        public string getLabel(int index)
        {
            string output = "not correct";
            string myDBQuery = "SELECT * FROM users WHERE id = 4";
            String connectionString = 
                "User ID=mysql_csharp;" +
                "Password=;" +
                "Host=127.0.0.1;" +
                "Port=3306;" +
                "Database=test;" +
                "Direct=true;" +
                "Protocol=TCP;" +
                "Compress=false;" +
                "Pooling=true;" +
                "Min Pool Size=0;" +
                "Max Pool Size=100;" +
                "Connection Lifetime=0" ;
            MySqlConnection dbConnection = new CoreLab.MySql.MySqlConnection();
            dbConnection.ConnectionString = connectionString;
            dbConnection.Open(); 
            try
            {
                MySqlCommand dbCommand = new MySqlCommand(myDBQuery, dbConnection);
                MySqlDataReader dbReader = dbCommand.ExecuteReader();
                while (dbReader.Read())
                {
                    // The name does not vary by row, but it is only set inside the loop, so an
                    // empty result still returns "not correct".
                    output = Convert.ToString(dbReader.GetName(index));
                }
                dbReader.Close();
            }
            finally
            {
                dbConnection.Close();
            }
            return output;
        }

    }
}
