/*
 * Checks Utils: connection strings by project and from configuration, REST calls against a local
 * HTTP listener, typed reads from a DataRow, field metadata by reflection, and random hex strings.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Syvirix.DAL;
using Xunit;

namespace GenericClass.Tests
{
    public class UtilsTests
    {
#pragma warning disable CS0414
        private class ConAnidado
        {
            private int propio = 1;
            public class Anidado
            {
                private string secreto = "s";
            }
        }
#pragma warning restore CS0414

        /// <summary>Answers one request on 127.0.0.1:18023/codigos/ while call runs, and gives what it received.</summary>
        private static (string Method, string Path, string Body) Served(Action call)
        {
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:18023/codigos/");
                // The listener starts before call runs, so the request is not refused. The
                // background task handles exactly one request and replies with a fixed JSON body.
                listener.Start();
                var served = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream))
                        body = reader.ReadToEnd();
                    var reply = Encoding.UTF8.GetBytes("{\"codigo\":\"A1\"}");
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                    return (context.Request.HttpMethod, context.Request.Url.AbsolutePath, body);
                });
                call();
                // Result blocks until that one request is handled, so call must send exactly one
                // request to this prefix. Disposing the listener afterwards frees the port for the
                // next test.
                return served.Result;
            }
        }

        [Fact]
        public void ConexionBdLoadsTheProjectsConnectionString()
        {
            // ConexionBd stores its result in the static CadenaConexion instead of returning it;
            // an unknown project number throws with that number in the message.
            Utils.ConexionBd(7);
            Assert.Equal("Data Source=proyecto7;Initial Catalog=Expedientes;User ID=app;Password=app7", Utils.CadenaConexion);
            Assert.Contains("99", Assert.ThrowsAny<Exception>(() => Utils.ConexionBd(99)).Message);
        }

        [Fact]
        public void CadenaBdhTakesThePasswordFromTheXmlForSqlServer()
        {
            var utils = new Utils();
            Assert.Equal(eTipoBD.SQLServer, utils.ObtenerTipoBd());
            Assert.Equal("System.Data.SqlClient", Utils.TipoDb);
            var cadena = new SqlConnectionStringBuilder(utils.CadenaBdh);
            Assert.Equal("bdh", cadena.DataSource);
            Assert.Equal("desdeXml", cadena.Password);
        }

        [Fact]
        public void GetCustomRestContentPostsTheJsonToUrlCodigos()
        {
            string reply = null;
            var received = Served(() => reply = Utils.GetCustomRestContent("GeneraCodigo", "{\"id\":1}"));
            // GetCustomRestContent posts the JSON to a base URL plus the method name; the received
            // path shows that the base ends in /codigos/.
            Assert.Equal(("POST", "/codigos/GeneraCodigo", "{\"id\":1}"), received);
            Assert.Equal("{\"codigo\":\"A1\"}", reply);
            // With the listener disposed, nothing answers, and this method throws rather than
            // returning an error.
            Assert.ThrowsAny<Exception>(() => Utils.GetCustomRestContent("GeneraCodigo", "{}"));
        }

        [Fact]
        public void SendCustomRequestGivesTheReplyOrTheFailure()
        {
            AjaxResponse response = null;
            var received = Served(() => response = Utils.SendCustomRequest("PUT", "http://127.0.0.1:18023/codigos/Envio", "", "", "{\"a\":\"año\"}", 1));
            // The body arrives intact with its ñ, so it is sent in UTF-8, the encoding
            // StreamReader reads by default.
            Assert.Equal(("PUT", "/codigos/Envio", "{\"a\":\"año\"}"), received);
            Assert.True(response.Success);
            Assert.Equal("{\"codigo\":\"A1\"}", (string)response.ReturnedObject);

            // An HTTPS call to port 1 cannot connect; SendCustomRequest reports this through
            // Success and Mensaje instead of throwing, and must leave Ssl3 out of the
            // ServicePointManager protocol flags.
            response = Utils.SendCustomRequest("POST", "https://127.0.0.1:1/", "", "", "{}");
            Assert.False(response.Success);
            Assert.Equal((SecurityProtocolType)0, ServicePointManager.SecurityProtocol & SecurityProtocolType.Ssl3);
            Assert.False(string.IsNullOrWhiteSpace(response.Mensaje));
        }

        [Fact]
        public void ExtractDataFromDataRowConvertsTheColumn()
        {
            var table = new DataTable();
            table.Columns.Add("Numero", typeof(string));
            table.Columns.Add("Fecha", typeof(string));
            table.Columns.Add("Nulo", typeof(int));
            var row = table.Rows.Add(" 42 ", "2026-12-15", DBNull.Value);
            // The column lookup ignores case, the padded string still converts, and a null cell
            // gives default(T) instead of failing.
            Assert.Equal(42, Utils.ExtractDataFromDataRow<int>(row, "numero"));
            Assert.Equal(new DateTime(2026, 12, 15), Utils.ExtractDataFromDataRow<DateTime>(row, "Fecha"));
            Assert.Equal(0, Utils.ExtractDataFromDataRow<int>(row, "Nulo"));
            Assert.Contains("NoHay", Assert.ThrowsAny<Exception>(() => Utils.ExtractDataFromDataRow<int>(row, "NoHay")).Message);
        }

        [Fact]
        public void FieldMetadataComesFromDisplayAndNestedTypes()
        {
            Assert.Equal("1", Utils.GetAttributeFrom(new FolioAutomaticoResult(), "ProyectoID", CustomDataAttribute.Order));
            // Fields of nested types, private ones included, are listed before the outer type's
            // own fields.
            Assert.Equal(new[] { "secreto", "propio" }, Utils.GetAllFieldsNested(typeof(ConAnidado)).Select(f => f.Name));
        }

        [Fact]
        public void RandomGuidHasExactlyTheLengthAsked()
        {
            Assert.Matches("^[0-9a-f]{10}$", Utils.RandomGuid(10));
            // 40 is longer than the 32 hex digits of a single GUID, and the result is still
            // exactly that length.
            Assert.Matches("^[0-9a-f]{40}$", Utils.RandomGuid(40));
        }
    }
}
