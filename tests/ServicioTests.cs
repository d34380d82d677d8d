/*
 * Checks InnerOutterDataServicio over a service's data. It covers typed reads and writes of inner
 * values, the required-field check that gathers every failure into one exception, and the response
 * that carries returnObj and, when asked for, the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Xunit;

namespace GenericClass.Tests
{
    public class ServicioTests
    {
        [Fact]
        public void ServiceJsonGivesTypedInnerValues()
        {
            var servicio = JsonConvert.DeserializeObject<JsonServicioGenerico>(
                @"{""id"":""folio"",""data"":{""ProyectoID"":7,""Colonias"":[""Centro"",""Norte""],""Folio"":{""ProyectoID"":3,""Folio"":""F-1""}}}");
            // The JSON has no pin, pout or response, so these assertions hold only if
            // deserialization leaves them built by default.
            Assert.NotNull(servicio.pin.method);
            Assert.NotNull(servicio.pin.system);
            Assert.NotNull(servicio.pout);
            Assert.NotNull(servicio.response);

            var datos = new InnerOutterDataServicio(servicio.data);
            Assert.Equal(7, datos.GetInner<int>("ProyectoID"));
            Assert.Equal(new List<string> { "Centro", "Norte" }, datos.GetInner<List<string>>("Colonias"));
            Assert.Equal("F-1", datos.GetInner<FolioAutomaticoResult>("Folio").Folio);
            // A missing key read as a string gives an empty string, not null or an exception.
            Assert.Equal("", datos.GetInner<string>("NoExiste"));
            datos.SetInner("ProyectoID", 9);
            Assert.Equal(9, datos.GetInner<int>("ProyectoID"));
        }

        [Fact]
        public void EveryMissingEmptyOrNonPositiveRequiredFieldIsReportedAtOnce()
        {
            var datos = new InnerOutterDataServicio(JsonConvert.DeserializeObject<JsonServicioGenerico>(
                @"{""data"":{""Nombre"":""Ana"",""Vacio"":"" "",""Cero"":0,""showlog"":true,""RutaDll"":""plugin.dll""}}").data);
            var ex = Assert.ThrowsAny<Exception>(() => datos.GetAndCheckRequiredData(new List<Tuple<string, Type, bool>>
            {
                datos.TupleData("Nombre", typeof(string), true),
                datos.TupleData("Vacio", typeof(string), true),
                datos.TupleData("Falta", typeof(string), true),
                datos.TupleData("Cero", typeof(int), true),
                datos.TupleData("Opcional", typeof(string), false)
            }));
            var errores = ex.Message.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // Each failure is one line whose sixth space-separated word is the field name. Nombre
            // passes, while a blank string, a missing key and a zero int each fail; the missing
            // optional field is skipped. Failures keep the order of the list.
            Assert.Equal(new[] { "Vacio", "Falta", "Cero" }, errores.Select(e => e.Split(' ')[5]));
            // Fields outside the checked list, such as showlog and RutaDll, still reach
            // requestObj.
            Assert.Equal("Ana", (string)datos.requestObj.Nombre);
            Assert.True((bool)datos.requestObj.showlog);
            Assert.Equal("plugin.dll", (string)datos.requestObj.RutaDll);
        }

        [Fact]
        public void ResponseHoldsReturnObjAndTheLogOnlyWhenShowlog()
        {
            foreach (var showlog in new[] { true, false })
            {
                // The constructor also takes a plain dictionary instead of deserialized JSON.
                var datos = new InnerOutterDataServicio(new Dictionary<string, object> { ["Folio"] = "F-1", ["showlog"] = showlog });
                datos.GetAndCheckRequiredData(new List<Tuple<string, Type, bool>> { datos.TupleData("Folio", typeof(string), true) });
                datos.AddLog("consulta", "ok");
                datos.returnObj.Folio = datos.requestObj.Folio;
                datos.PrepareResponse();
                var devuelto = (IDictionary<string, object>)datos.response.ReturnedObject;
                Assert.Equal("F-1", devuelto["Folio"]);
                // The entry added by AddLog appears under the log key only when showlog is true.
                Assert.Equal(showlog, devuelto.ContainsKey("log"));
            }
        }
    }
}
