/*
 * Gathers static helpers shared across the program: connection-string setup, reflection over
 * Display attributes and fields, random ids, outgoing HTTP calls and typed reads from DataRow
 * columns. Connection details come from configuration, where TipoBD, TipoConexion and UsuarioCS
 * select the database kind and connection string, and BuildPassword may replace its password with
 * one loaded through BusinessWsUsuarios. HTTP goes through RestSharp in GetCustomRestContent,
 * which logs and rethrows failures, or through HttpWebRequest in SendCustomRequest, which logs and
 * reports them in an AjaxResponse.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Syvirix.DAL;
using Syvirix.DatosUsuario;
using SyviRix.WsUsuarios;
using SyviRix.WsUsuarios.Persistencia;
using Usuario = Syvirix.DatosUsuario.Usuario;

namespace GenericClass
{
    /// <summary>
    /// Selects which DisplayAttribute property GetAttributeFrom returns; Order has the value 2.
    /// </summary>
    public enum CustomDataAttribute
    {
        Name = 1, Order
    }

    public class Utils
    {

        /// <summary>
        /// Static, so the value set by ConexionBd is shared by every caller in the process until
        /// the next call replaces it.
        /// </summary>
        public static string CadenaConexion
        {
            get;
            set;
        }

        public static Dictionary<string, string> DICT_GLOBAL = new Dictionary<string, string>();

        private static string _tipodb;
        /// <summary>
        /// Reads DbProvider once and caches it; if the setting is absent the field stays null and
        /// the lookup repeats on every get.
        /// </summary>
        public static string TipoDb { get => _tipodb ?? (_tipodb = ConfigurationManager.AppSettings["DbProvider"]); set => _tipodb = value; }

        private string _cadenabdh;
        public string CadenaBdh {
            get {
                if (ConfigurationManager.AppSettings.AllKeys.All(z => z != "UsuarioCS"))
                    throw new Exception("No se encontro el parametro UsuarioCS en configuracion");
                // UsuarioCS names an entry under connectionStrings whose text passes through
                // BuildPassword; the result is cached on this instance only.
                return _cadenabdh ?? (_cadenabdh = BuildPassword(ConfigurationManager.ConnectionStrings[ConfigurationManager.AppSettings["UsuarioCS"]].ConnectionString));
            }
            set { _cadenabdh = value; }
        }

        public static void ConexionBd(int proyectoId)
        {
            var business = new BusinessWsUsuarios();
            CadenaConexion = business.CargaConexionDiccionario(proyectoId.ToString());
        }

        public static string GetAttributeFrom(object instance, string propertyName, CustomDataAttribute dataAttribute)
        {
            // A public field of that name wins over a property; First throws when the member has
            // no DisplayAttribute, and GetProperty returns null for an unknown name, so both cases
            // throw.
            FieldInfo fieldInfo = instance.GetType().GetField(propertyName);
            DisplayAttribute dataAttrib = null;
            if (fieldInfo == null)
                dataAttrib = (DisplayAttribute)instance.GetType().GetProperty(propertyName).GetCustomAttributes(typeof(DisplayAttribute), false).First();
            else
                dataAttrib = (DisplayAttribute)fieldInfo.GetCustomAttributes(typeof(DisplayAttribute), false).First();
            switch (dataAttribute)
            {
                case CustomDataAttribute.Name:
                    return dataAttrib.Name;
                case CustomDataAttribute.Order:
                    return dataAttrib.Order.ToString();
                default:
                    return "";
            }
        }

        private void MethodDummyForIncludeAssembly()
        {
            var commandTimeout = CDataAccessLayer.CommandTimeout;
            var usuario = new Usuario();
            var authenticationException = new System.Security.Authentication.AuthenticationException();
            var byteArrayTypeConverter = new Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ByteArrayTypeConverter();
            var loggingException = new Microsoft.Practices.EnterpriseLibrary.Logging.LoggingException();
            var builder = new Microsoft.Practices.ObjectBuilder.Builder();
        }

        /// <summary>
        /// A Guid gives 32 hex digits; shorter lengths take a prefix and longer ones append more
        /// Guids recursively. For 40: 32 digits plus RandomGuid(8). For exactly 32 the recursion
        /// adds RandomGuid(0), an empty string.
        /// </summary>
        public static string RandomGuid(int length)
        {
            var cod = Guid.NewGuid().ToString().Replace("-", "");
            if (cod.Length > length)
                return string.Join("", cod.Take(length));
            return $"{cod}{RandomGuid(length - cod.Length)}";
        }

        public static IEnumerable<FieldInfo> GetAllFieldsNested(Type klazz)
        {
            // GetNestedTypes returns only public nested types; their non-public instance fields,
            // gathered recursively, come first, followed by those of klazz itself.
            return klazz.GetNestedTypes().SelectMany(GetAllFieldsNested).Concat(klazz.GetFields(BindingFlags.NonPublic | BindingFlags.Instance));
        }

        public static string GetCustomRestContent(string method, string json)
        {
            try
            {
                var urlCodigo = ConfigurationManager.AppSettings["UrlCodigos"];

                // Without a UrlCodigos setting a built-in default address is used; the trailing
                // slash is ensured so method is appended as a path segment.
                if (string.IsNullOrWhiteSpace(urlCodigo))
                    urlCodigo = "http://203.0.113.10:8023/WCFCodigo/WcfCodigo.svc/json/";

                urlCodigo = urlCodigo.EndsWith("/") ? urlCodigo : urlCodigo + "/";
                var client = new RestClient(urlCodigo + method);
                client.Timeout = -1;
                var request = new RestRequest(Method.POST);
                request.AddHeader("Content-Type", "application/json");
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                var response = client.Execute(request);
                // A transport failure rethrows RestSharp's own exception, while an HTTP error
                // status throws one built from code, description and body, such as 500 Internal
                // Server Error: followed by the body; either is logged and rethrown.
                if (!response.IsSuccessful)
                    throw response.ErrorException ?? new Exception($"{(int)response.StatusCode} {response.StatusDescription}: {response.Content}");
                return response.Content;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError("Error del sistema: {0}", ex);
                throw;
            }
        }


        private string BuildPassword(string connectionString)
        {
            if (ConfigurationManager.AppSettings.AllKeys.All(z => z != "TipoConexion"))
                throw new Exception("No se encontro el parametro TipoConexion en configuracion");
            // Only TipoConexion 1 against SQL Server changes the string; every other combination
            // returns it as given.
            if (ConfigurationManager.AppSettings["TipoConexion"] != "1")
                return connectionString;
            if (ObtenerTipoBd() != eTipoBD.SQLServer)
                return connectionString;
            var business = new BusinessWsUsuarios();
            var respuesta = new Respuesta();
            var password = business.CargaPWD_XMLCFG(ref respuesta);
            // SqlConnectionStringBuilder replaces only the Password keyword and keeps the other
            // settings.
            connectionString = new SqlConnectionStringBuilder(connectionString) { Password = password }.ConnectionString;

            return connectionString;
        }

        public eTipoBD ObtenerTipoBd()
        {
            if (ConfigurationManager.AppSettings.AllKeys.All(z => z != "TipoBD"))
                throw new Exception("No se encontro el parametro TipoBD en configuracion");
            var outValue = ConfigurationManager.AppSettings["TipoBD"];
            eTipoBD eTipo;
            // An unparsable TipoBD leaves outParsed at 0, so text such as abc counts as SQL
            // Server; 1 is Oracle and any other number Otro.
            int.TryParse(outValue, out int outParsed);
            switch (outParsed)
            {
                case 0:
                    eTipo = eTipoBD.SQLServer;
                    break;
                case 1:
                    eTipo = eTipoBD.Oracle;
                    break;
                default:
                    eTipo = eTipoBD.Otro;
                    break;
            }

            return eTipo;
        }

        public static AjaxResponse SendCustomRequest(string method, string url, string user, string pass, string json, int timeout = 0)
        {
            if (url.ToLower().StartsWith("https"))
            {
                // This assignment sets the allowed protocols for the whole process, not only for
                // this request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            }

            var ajaxResponse = new AjaxResponse();

            try
            {
                var req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = method;
                req.ContentType = "application/json";
                var body = Encoding.UTF8.GetBytes(json);
                req.ContentLength = body.Length;
                // timeout is in minutes: 2 gives 120000 ms, and 0 or less keeps the HttpWebRequest
                // default.
                if (timeout > 0)
                    req.Timeout = 60000 * timeout;
                if (!string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(pass))
                    req.Credentials = new NetworkCredential(user, pass);

                using (Stream stream = req.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }

                //Send request
                using (Stream stream = req.GetResponse().GetResponseStream())
                    if (stream != null)
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            // Success is set only after the body is read; a null response stream
                            // leaves Success false with no Mensaje.
                            ajaxResponse.ReturnedObject = reader.ReadToEnd(); ajaxResponse.Success = true;
                        }
            }
            catch (Exception ex)
            {
                // An HTTP error status arrives here as a WebException from GetResponse, so Mensaje
                // holds its message and Success stays false.
                LoggerManager.LogError("Error del sistema: {0}", ex);
                ajaxResponse.Mensaje = ex.Message;
            }
            return ajaxResponse;
        }

        public static T ExtractDataFromDataRow<T>(DataRow dr, string column)
        {
            try
            {
                Type typeOf = typeof(T);
                var columnsD = dr.Table.Columns.Cast<DataColumn>();
                // Column names match ignoring case; a missing column throws and is rewrapped below
                // with the column name.
                if (!columnsD.Any(z => z.ColumnName.ToLower() == column.ToLower()))
                    throw new Exception("No existe la columna " + column);
                var columndr = columnsD.First(z => z.ColumnName.ToLower() == column.ToLower());
                object outResult = dr[column];
                // DBNull yields default(T): 0, false, null or DateTime.MinValue depending on T.
                if (outResult.GetType() == typeof(DBNull))
                {
                    return default(T);
                }
                // When the column's type equals T the value is returned untouched, so string
                // columns are not trimmed; trimming applies only when converting from another
                // type.
                if (columndr.DataType == typeOf)
                    return (T)outResult;
                object t2 = outResult.ToString().Trim();
                var value = outResult.ToString();
                if (typeOf == typeof(string))
                    return (T)t2;
                // Numeric, bool and DateTime targets parse the text and fall back to the type's
                // default when parsing fails: 12 as text gives 12, abc gives 0.
                if (typeOf == typeof(int))
                {
                    int.TryParse(value, out int k);
                    t2 = k;
                    return (T)t2;
                }

                if (typeOf == typeof(short))
                {
                    short.TryParse(value, out short k);
                    t2 = k;
                    return (T)t2;
                }

                if (typeOf == typeof(double))
                {
                    double.TryParse(value, out double k);
                    t2 = k;
                    return (T)t2;
                }

                if (typeOf == typeof(float))
                {
                    float.TryParse(value, out float k);
                    t2 = k;
                    return (T)t2;
                }


                if (typeOf == typeof(long))
                {
                    long.TryParse(value, out long k);
                    t2 = k;
                    return (T)t2;
                }


                if (typeOf == typeof(bool))
                {
                    bool.TryParse(value, out bool k);
                    t2 = k;
                    return (T)t2;
                }

                if (typeOf == typeof(DateTime))
                {
                    DateTime.TryParse(value, out DateTime k);
                    t2 = k;
                    return (T)t2;
                }

                // Any other T, including nullable types, is a direct cast that throws unless the
                // stored value already is that type; the catch rewraps it with the column name.
                return (T)outResult;
            }
            catch (Exception ex)
            {
                throw new Exception("No fue posible convertir el dato de la columna " + column + ": " + ex.Message);
            }
        }
    }
}
