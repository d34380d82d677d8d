/*
 * Reads a generic service's JSON from the file path in args[0], checks that its data holds the
 * required Usuario and ProyectoID, and returns the project ID together with the encrypted user.
 * Whatever happens inside the try, the response is written to standard output as JSON. The exit
 * code is 0 only when Success ends up true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace GenericClass.Example
{
    /// <summary>
    /// Runs the data of a generic service's JSON (named on the command line) and prints its response.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var servicio = JsonConvert.DeserializeObject<JsonServicioGenerico>(File.ReadAllText(args[0]));
            var datos = new InnerOutterDataServicio(servicio.data);
            try
            {
                datos.GetAndCheckRequiredData(new List<Tuple<string, Type, bool>>
                {
                    datos.TupleData("Usuario", typeof(string), true),
                    datos.TupleData("ProyectoID", typeof(int), true)
                });
                string usuario = datos.requestObj.Usuario;
                // The user is changed before any log call, so the log lines written below carry
                // this user.
                LoggerManager.ChangeUser(usuario);
                datos.returnObj.ProyectoID = datos.requestObj.ProyectoID;
                datos.returnObj.UsuarioCifrado = new UtilCryptography().Encrypt(usuario);
                datos.AddLog("cifrado", "Usuario");
                datos.PrepareResponse();
                // Success is set only here, after PrepareResponse, so a throw in any earlier step
                // never reaches it and the catch fills Mensaje instead.
                datos.response.Success = true;
                LoggerManager.LogInfo("Servicio {0} ejecutado", servicio.id);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError("Servicio {0}: {1}", servicio.id, ex.Message);
                datos.response.Mensaje = ex.Message;
            }
            Console.WriteLine(JsonConvert.SerializeObject(datos.response));
            return datos.response.Success ? 0 : 1;
        }
    }
}
