/*
 * Checks that the running SOAP service and an in-process OdbcUserService give the same answers for
 * user 4. Each test first rewrites or removes that row over ODBC with SetUser4. It then asks the
 * service over HTTP through CallService and the class directly, and compares both answers with one
 * expected string.
 */
using System;
using System.Data.Odbc;
using System.Net;
using System.Xml.Linq;
using Xunit;

namespace testService.Tests
{
    // Service1 through the running service, OdbcUserService called directly; both read user 4 of table users.
    public class UserTests
    {
        /// <summary>
        /// Falls back to a local service address when SERVICE_URL is unset.
        /// </summary>
        static readonly string serviceUrl =
            Environment.GetEnvironmentVariable("SERVICE_URL") ?? "http://127.0.0.1:8080/Service1.asmx";

        static void SetUser4(bool present)
        {
            // Deleting first keeps the insert from clashing with an existing id 4, and leaves no
            // row when present is false.
            Execute("DELETE FROM users WHERE id = ?", 4);
            if (present)
            {
                // Values follow the table's column order; the service answers the numbers as the
                // strings "12" and "7".
                Execute("INSERT INTO users VALUES (?, ?, ?, ?, ?)", 4, "sockman", "secret", 12, 7);
            }
        }

        static void Execute(string sql, params object[] values)
        {
            using (OdbcConnection connection = new OdbcConnection("DSN=mysql_csharp"))
            using (OdbcCommand command = new OdbcCommand(sql, connection))
            {
                foreach (object value in values)
                {
                    // ODBC binds each ? by position, in the order values are added, so the
                    // parameter names stay empty.
                    command.Parameters.AddWithValue("", value);
                }
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        static string CallService(string method)
        {
            using (WebClient client = new WebClient())
            {
                // The service wraps its answer in an XML element, and Value takes the text inside,
                // such as "sockman".
                return XElement.Parse(client.DownloadString(serviceUrl + "/" + method)).Value;
            }
        }

        static string CallOdbc(string method)
        {
            // Finds the method by name so a theory row can pick it; the method must take no
            // arguments and return a string.
            return (string)typeof(OdbcUserService).GetMethod(method).Invoke(new OdbcUserService(), null);
        }

        [Theory]
        [InlineData("getNickname", "sockman")]
        [InlineData("getPassword", "secret")]
        [InlineData("getNumSocks", "12")]
        [InlineData("getFavNum", "7")]
        public void BothAnswerTheColumnOfUser4(string method, string expected)
        {
            SetUser4(true);
            Assert.Equal(expected, CallService(method));
            Assert.Equal(expected, CallOdbc(method));
        }

        [Theory]
        [InlineData("getNickname")]
        [InlineData("getPassword")]
        [InlineData("getNumSocks")]
        [InlineData("getFavNum")]
        public void BothAnswerNotCorrectWithoutUser4(string method)
        {
            SetUser4(false);
            Assert.Equal("not correct", CallService(method));
            Assert.Equal("not correct", CallOdbc(method));
        }

        [Fact]
        public void GetLabelAnswersTheColumnNameOnlyWithUser4()
        {
            SetUser4(true);
            // The index travels in the query string, and the answer with index 1 is "nickname".
            Assert.Equal("nickname", CallService("getLabel?index=1"));
            Assert.Equal("nickname", new OdbcUserService().getLabel(1));
            SetUser4(false);
            Assert.Equal("not correct", CallService("getLabel?index=1"));
            Assert.Equal("not correct", new OdbcUserService().getLabel(1));
        }

        [Fact]
        public void HelloWorld()
        {
            Assert.Equal("Hello World", new OdbcUserService().helloWorld());
        }
    }
}
