using System;
using System.Configuration;
using System.IO;
using System.Xml;
using SyviRix.WsUsuarios.Persistencia;

namespace SyviRix.WsUsuarios
{
    public class BusinessWsUsuarios
    {
        /// <summary>
        /// Cadena de conexion del proyecto, de la entrada de connectionStrings con su id
        /// </summary>
        public string CargaConexionDiccionario(string proyectoId)
        {
            var conexion = ConfigurationManager.ConnectionStrings[proyectoId];
            if (conexion == null)
                throw new Exception("No se encontro la conexion del proyecto " + proyectoId + " en configuracion");
            return conexion.ConnectionString;
        }

        /// <summary>
        /// Password de la base de datos, del elemento PWD del XML que indica RutaXMLCFG
        /// </summary>
        public string CargaPWD_XMLCFG(ref Respuesta respuesta)
        {
            try
            {
                var ruta = ConfigurationManager.AppSettings["RutaXMLCFG"];
                if (string.IsNullOrWhiteSpace(ruta))
                    throw new Exception("No se encontro el parametro RutaXMLCFG en configuracion");
                var xml = new XmlDocument();
                xml.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ruta));
                var pwd = xml.GetElementsByTagName("PWD");
                if (pwd.Count == 0)
                    throw new Exception("No se encontro el elemento PWD en " + ruta);
                return pwd[0].InnerText;
            }
            catch (Exception ex)
            {
                respuesta.Mensaje = ex.Message;
                return "";
            }
        }
    }
}

namespace SyviRix.WsUsuarios.Persistencia
{
    public class Respuesta
    {
        /// <summary>
        /// Por que no se pudo completar la operacion
        /// </summary>
        public string Mensaje { get; set; }
    }
}
