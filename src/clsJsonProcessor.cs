/*
 * Defines the data shapes exchanged with several identity, messaging and lookup services, plus
 * InnerOutterDataServicio, a helper that runs one service call. Most classes are plain field bags
 * that Newtonsoft.Json maps to and from JSON by field name. Some request and response types build
 * their nested objects in their constructors, so callers can fill nested fields straight away.
 * InnerOutterDataServicio keeps a private key/value store seeded at construction.
 * GetAndCheckRequiredData reads typed values from that store into requestObj and throws if
 * required ones are empty. PrepareResponse then copies returnObj, and the log when asked for, into
 * the AjaxResponse.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;

namespace GenericClass
{
	/// <summary>
	/// Envelope that InnerOutterDataServicio owns and PrepareResponse fills; Success and Mensaje
	/// are left for callers to set.
	/// </summary>
	public class AjaxResponse
	{
		#region Atributos publicos

		public bool Success { get; set; }
		public string Mensaje { get; set; }
		/// <summary>
		/// Declared dynamic so any shape can be returned; PrepareResponse stores the ExpandoObject
		/// returnObj here.
		/// </summary>
		public dynamic ReturnedObject { get; set; }
		#endregion
	}
	public class FolioAutomaticoResult
    {
        /// <summary>
        /// Only ProyectoID has a DataAnnotations Display order; the other fields have no ordering
        /// metadata.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        public int ProyectoID;
        public int ExpId;
        public string User;
        public int GrupoId;
        public string Folio;
        public string Mensaje;
        public string Proveedor;
    }
	public class FERegistro
	{
		public string User;
		public string Password;
		public string Nombre;
		public string ApellidoP;
		public string ApellidoM;
		public string Email;
		public string Perfiles;
		public int GrupoId;
		public int ProyectoID;
		public string PasswordEncoded;
		/// <summary>
		/// These two start as empty strings instead of null, so an unset value serializes as ""
		/// while the other password fields serialize as null.
		/// </summary>
		public string PasswordNuevo = string.Empty;
		public string NewPasswordEncoded = string.Empty;
	}
	public class SepomexResult
    {
        /// <summary>
        /// The list is created with the object, so callers can Add to it directly; with no entries
        /// it serializes as [] rather than null.
        /// </summary>
        public List<string> Colonias = new List<string>();
        public string CodigoPostal;
        public string Municipio;
        public string Estado;
        public string Ciudad;
        public string EstadoId;
    }

    public class CorreoResult
    {
        public string Usuario;
        public string Url;
        public int ProyectoID;
    }

    public class SmsResult
    {
        public string Usuario;
        public string Telefono;
        public string Codigo;
        public int ProyectoID;
    }

    public class SaasSirhResult
    {
        public string Sirh;
        public int ProyectoID;
    }
    public class OCRWeb
    {
        public string URL;
        public string GuidAnverso;
        public string GuidReverso;
        public string GuidFace;
		public int ProyectoID;
	}
	public class SelladoTiempo
	{
		public string Id;
		public string ContenidoArchivo;
		public string NombreArchivo;
		public string Descripcion;
	}
	/// <summary>
	/// The nested containers are created eagerly, so a service definition missing pin, pout,
	/// response or data still yields usable empty objects; data has the same type the
	/// InnerOutterDataServicio constructor accepts.
	/// </summary>
	public class JsonServicioGenerico
	{
		public string id;
		public string initialmethod;
		public string assemblypath;
		public string prefijoentrada;
		public string prefijosalida;
		public JsonPInGenerico pin = new JsonPInGenerico();
		public List<JsonParameterGenerico> pout = new List<JsonParameterGenerico>();
		public JsonResponseGenerico response = new JsonResponseGenerico();
		public Dictionary<string, object> data = new Dictionary<string, object>();
	}
	public class JsonPInGenerico
	{
		public List<JsonParameterGenerico> method = new List<JsonParameterGenerico>();
		public List<JsonParameterGenerico> system = new List<JsonParameterGenerico>();
	}
	public class JsonParameterGenerico
	{
		public string name;
		public string paramname;
		/// <summary>
		/// Plain integer position; nothing in this code sorts parameters by it.
		/// </summary>
		public int order;
		public string datatype;
		public string value;
		public string title;
	}
	public class JsonResponseGenerico
	{
		public bool success;
		public string error;
		public bool servicesuccess;
		public string servicemessage;
        public bool showmessage;
		public string messagetype;
		public string rulesuccess;
		public string ruleerror;
	}
	public class ExpResult
    {
        public int ProyectoID;
        public int AplicacionID;
        public string  NumCliente;
        public int GrupoID;
        public string TemplateId;
        public int TotalExp;
        public string LlaveCampo;
    }
    public class VideoCallResult
    {
        public bool TokenGenerado;
        public string UsernameCalling;
        public string UsernameToCall;
        public string Token;
    }
    public class TokenDB
    {
        public string UsernameCalling;
        public string UsernameToCall;
        public string TokenCalling;
        public string TokenToCall;
    }


    #region 11.0.0.0
    #region DataInput
    public class CustomResult
	{
		public string DescripcionRespuesta;
		public string RespuestaServicio;
		public string Provedor;
	}
	/// <summary>
	/// Request de la respuesta de la comparacion de huellas 
	/// </summary>
	public class IneResult : CustomResult
	{
		public string Ocr;
		public string Cic;
		public string ApellidoPaterno;
		public string ApellidoMaterno;
		public string Nombre;
		public string Sexo;
		public string LugarNacimiento;
		public bool IneValido;
		/// <summary>
		/// Not initialized here, so Fingers stays null until a caller or the deserializer assigns a
		/// list.
		/// </summary>
		public List<FingerType> Fingers;
		public string AnioRegistro;
		public string AnioEmision;
		public string NumeroEmision;
		public string ClaveElector;
		public string Curp;
		public bool Consentimiento;
		public string Referencia;
		public string Latitud;
		public string Longitud;
		public string CodigoPostal;
		public string Ciudad;
		public string Estado;
        public int ProyectoID;
        public int AplicacionID;
    }

    /// <summary>
    /// Inherits DescripcionRespuesta, RespuestaServicio and Provedor from CustomResult alongside
    /// its own input fields.
    /// </summary>
    public class CompareFacesResult : CustomResult
    {
        public int ProyectoID;
        public int AplicacionID;
        public string User;
        public string ApiKey;
        public string ApiSecret;
        public string ApiUrl;
        public string Rostro1;
        public string NomImg1;
        public string Rostro2;
        public string NomImg2;
        public string Score;
    }

    /// <summary>
    /// Field names are in snake_case to match the incoming JSON keys directly; thresholds is typed
    /// object, so Newtonsoft leaves whatever JSON it receives there as a JToken.
    /// </summary>
    public class FacePlusPlusResponse
    {
        public string request_id;
        public float confidence;
        public object thresholds;
        public string image_id1;
        public string image_id2;
        public Faces[] faces1;
        public Faces[] faces2;
        public int time_used;
        public string error_message;
    }

	public class Faces
	{
		public string face_token;
		/// <summary>
		/// Typed object like thresholds, so the rectangle is kept as raw JSON rather than a typed
		/// shape.
		/// </summary>
		public object face_rectangle;
	}
	#endregion

	#region DATOSFIMPEValidaINE
	public class DATOSFIMPEValidaINE
	{
		public string versionJSON;        
		public DatosMAFI datosMAFI;
	}

	public class DatosMAFI
	{
		public string nombreMAFI;
		public string versionMAFI;
		public string tipoLector;
		public string idParametros;
		public string tiempoLectura;
		public string intentosLectura;
	}
	#endregion

	#region Request ServiceIne
	/// <summary>
	/// Request de la comparacion de huellas 
	/// </summary>
	public class FIMPERequest
	{
		public string versionJSON;
		public DatosCliente datosCliente;
		public DatosInstitucion datosInstitucion;
		public string minucia2;
		public string minucia7;
		public DatosMAFI datosMAFI;
	}

	public class DatosCliente
	{
		public string ocr;
		public string cic;
		public string nombre;
		public string apellidoPaterno;
		public string apellidoMaterno;
		public string anioRegistro;
		public string anioEmision;
		public string numeroEmision;
		public string claveElector;
		public string curp;
		public string consentimiento;
	}

	public class DatosInstitucion
	{
		public string idInstitucion;
		public string idEstacion;
		public string fechaHora;
		public string referencia;
		public string latitud;
		public string longitud;
		public string codigoPostal;
		public string ciudad;
		public string estado;
	}
	#endregion

	#region Response ServiceIne
	/// <summary>
	/// Request de la comparacion de huellas 
	/// </summary>
	public class FIMPEResponse
	{
		public string codigoRespuesta;
		public string descripcionRespuesta;
		public string respuestaServicio;
	}
	#endregion

	#region IFTRequest
	public class IFTRequest
	{
		public string NumTelefonico;
		public int ProyectoID;
		public int AplicacionID;
		public string Estado;
		public string Municipio;
		public string Red;
	}
	#endregion

	#region LNTRequest
	public class LNTRequest
	{
		public string Nombre;
		public string ApellidoPaterno;
		public string ApellidoMaterno;
		/// <summary>
		/// Elements are plain objects; after Newtonsoft deserialization each one is a JToken rather
		/// than a typed entry.
		/// </summary>
		public List<Object> sdnEntryList;
		public int ProyectoID;
		public int AplicacionID;
	}

	#endregion


	#region DataInput
	public class FingerResult
	{
		public bool Deleted;
		public bool Matched;
		public bool Enrolled;
	}

	public class Subject
	{
		public string Guid;
		public string Id;
		public string TipoServicio;
		public List<FingerType> Fingers;
		public List<MissingFingerType> MissingFingers;
		public bool AtLeastOneTemporary;
		public bool AtLeastOnePermanent;
		public string Filtro;
		public int Intentos;
	}

	public class MissingFingerType
	{
		public MissingFingerTypeEnum Type;
		public MissingFingerCause Cause;
	}

	public class FingerType
	{
		public string Wsq;
		public string Image;
		public string FileName;
		/// <summary>
		/// Newtonsoft writes a byte array as a base64 string and reads it back from one.
		/// </summary>
		public byte[] ArrayImage;

		public FingerTypeEnum Type;
	}

	public class SubjectFace
	{
		public string Id;
		public string TipoServicio;
		public string FaceBase64;
	}

	public class ScanResultData
	{
		public string Mensaje;
		public bool Success;
		/// <summary>
		/// Dynamic like AjaxResponse.ReturnedObject, so the payload shape is decided at run time.
		/// </summary>
		public dynamic ReturnedObject;
		public DateTime Fecha;
		public int Intentos;
		public bool Escaneado;
		public bool Timeout;
		public string Id;
		public Subject Persona;
		public string TipoEscaner;
	}

	public class MissingFingers
	{
		public FingerTypeEnum Type;
		public string Cause;
	}
	#endregion

	#region Request ConsultarMixtoMAfi
	/// <summary>
	/// Request de la comparacion de huellas 
	/// </summary>
	public class INERequest
	{
		public string codigoRespuesta;
		public string descripcionRespuesta;
		public RespuestaINE respuestaINE;
		public string referencia;
	}

	public class DataResponse
	{
		public RespuestaSituacionRegional respuestaSituacionRegional;
		public RespuestaComparacion respuestaComparacion;
		public int codigoRespuestaDatos;
	}

	public class RespuestaSituacionRegional
	{
		public string tipoSituacionRegional;
		public string tipoReporteRoboExtravio;
	}

	public class RespuestaComparacion
	{
		public bool anioRegistro;
		public bool claveElector;
		public bool apellidoPaterno;
		public bool numeroEmisionCredencial;
		public bool nombre;
		public bool curp;
		public bool apellidoMaterno;
		public bool ocr;
	}

	public class MinutiaeResponse
	{
		public int codigoRespuestaMinucia;
		public string similitud2;
		public string similitud7;
	}

	public class RespuestaINE
	{
		public DataResponse dataResponse;
		public MinutiaeResponse minutiaeResponse;
		public int codigoRespuesta;
	}
	#endregion

	#region ValidarCPV_TSA
	public class ValidarCPV_TSA_Request
	{
		public ValidarCPV_TSA_Encabezado Encabezado;
		public ValidarCPV_TSA_Datos Datos;
		public ValidarCPV_TSA_Ubicacion Ubicacion;
		public int Consentimiento;
		public ValidarCPV_TSA_Minucias[] Minucias;

		/// <summary>
		/// Creating the nested parts here lets callers set fields such as Datos.OCR or
		/// Ubicacion.Localidad.Estado with no null checks.
		/// </summary>
		public ValidarCPV_TSA_Request()
		{
			Encabezado = new ValidarCPV_TSA_Encabezado();
			Datos = new ValidarCPV_TSA_Datos();
			Ubicacion = new ValidarCPV_TSA_Ubicacion();
			// Starts as a zero-length array that serializes as []; adding minutiae means assigning
			// a new array.
			Minucias = new ValidarCPV_TSA_Minucias[0];
		}
	}

	public class ValidarCPV_TSA_Encabezado
	{
		public string SolicitudId;
		public string InstitucionId;
		public string FolioCliente;
		public string TipoProceso;
	}
	public class ValidarCPV_TSA_Datos
	{
		public string OCR;
		public string CIC;
		public string Nombre;
		public string ApellidoPaterno;
		public string ApellidoMaterno;
		public string AnioRegistro;
		public string AnioEmision;
		public string NumeroEmisionCredencial;
		public string ClaveElector;
		public string CURP;
	}

	public class ValidarCPV_TSA_Ubicacion
	{
		public ValidarCPV_TSA_PosicionSatelital PosicionSatelital;
		public ValidarCPV_TSA_Localidad Localidad;

		/// <summary>
		/// Both nested parts are created up front so latitude, longitude and locality can be
		/// written directly.
		/// </summary>
		public ValidarCPV_TSA_Ubicacion()
		{
			PosicionSatelital = new ValidarCPV_TSA_PosicionSatelital();
			Localidad = new ValidarCPV_TSA_Localidad();
		}
	}

	public class ValidarCPV_TSA_PosicionSatelital
	{
		public double Latitud;
		public double Longitud;
	}

	public class ValidarCPV_TSA_Localidad
	{
		public string CodigoPostal;
		public string Ciudad;
		public string Estado;
	}

	public class ValidarCPV_TSA_Minucias
	{
		public string Tipo;
		public int Dedo;
		public string Minucia;
	}

	public class ValidarCPV_TSA_Response
	{
		public ValidarCPV_TSA_SeccionResponse response;
		public string timeStamp;
		public ValidarCPV_TSA_TimeStampINE timeStampINE;
		public ValidarCPV_TSA_Digestivos digestivos;
		public ValidarCPV_TSA_ComparacionCURP comparacionCURP;

		/// <summary>
		/// Pre-created sections mean a reply missing a section still leaves an empty object, not
		/// null, for readers of the result.
		/// </summary>
		public ValidarCPV_TSA_Response()
		{
			response = new ValidarCPV_TSA_SeccionResponse();
			timeStampINE = new ValidarCPV_TSA_TimeStampINE();
			digestivos = new ValidarCPV_TSA_Digestivos();
			comparacionCURP = new ValidarCPV_TSA_ComparacionCURP();
		}
	}

	public class ValidarCPV_TSA_SeccionResponse
	{
		public ValidarCPV_TSA_MinutiaeResponse minutiaeResponse;
		public int codigoRespuesta;
		public string fechaHoraPeticion;
		/// <summary>
		/// Nullable so a missing processing time stays null instead of turning into 0.
		/// </summary>
		public Nullable<long> tiempoProcesamiento;
		public string indiceSolicitud;
		public string peticionId;
		public string folioCliente;
		public string codigoRespuestaCCB;
		public string descripcionRespuestaCCB;
		public ValidarCPV_TSA_DataResponse dataResponse;

		public ValidarCPV_TSA_SeccionResponse()
		{
			minutiaeResponse = new ValidarCPV_TSA_MinutiaeResponse();
			dataResponse = new ValidarCPV_TSA_DataResponse();
		}
	}

	public class ValidarCPV_TSA_DataResponse
	{
		/// <summary>
		/// Nullable so an absent response code can be told apart from a real 0.
		/// </summary>
		public Nullable<int> codigoRespuestaDatos;
		public ValidarCPV_TSA_RespuestaComparacion respuestaComparacion;
		public ValidarCPV_TSA_respuestaSituacionRegistral respuestaSituacionRegistral;

		public ValidarCPV_TSA_DataResponse()
		{
			respuestaComparacion = new ValidarCPV_TSA_RespuestaComparacion();
			respuestaSituacionRegistral = new ValidarCPV_TSA_respuestaSituacionRegistral();
		}
	}

	public class ValidarCPV_TSA_RespuestaComparacion
	{
		/// <summary>
		/// Nullable booleans keep three states: matched, not matched, or not returned at all.
		/// </summary>
		public Nullable<bool> ocr;
		public Nullable<bool> nombre;
		public Nullable<bool> apellidoPaterno;
		public Nullable<bool> apellidoMaterno;
		public Nullable<bool> anioRegistro;
		public Nullable<bool> anioEmision;
		public Nullable<bool> numeroEmisionCredencial;
		public Nullable<bool> claveElector;
		public Nullable<bool> curp;
	}

	public class ValidarCPV_TSA_respuestaSituacionRegistral
	{
		public string tipoSituacionRegistral;
		public string tipoReporteRoboExtravio;
	}

	public class ValidarCPV_TSA_MinutiaeResponse
	{
		public Nullable<int> codigoRespuestaMinucia;
		public string Similitud2;
		public string Similitud7;
	}

	public class ValidarCPV_TSA_TimeStampINE
	{
		public string momento;
		public string indice;
		public string numeroSerie;
	}

	public class ValidarCPV_TSA_Digestivos
	{
		public string digEntradaDatos;
		public string digSalidaDatos;
		public string digTimeStamp;
	}

	public class ValidarCPV_TSA_ComparacionCURP
	{
		public Nullable<bool> curpCoincide;
		public Nullable<bool> nombreCoincide;
		public Nullable<bool> apellidoPaternoCoincide;
		public Nullable<bool> apellidoMaternoCoincide;
		public string codigoRespuestaCCB;
		public string descripcionRespuestaCCB;
		public string codigoRespuestaRENAPO;
		public string descripcionRespuestaRENAPO;
	}

	#endregion

	#region ValidarCURP
	public class ValidarCURP_Request
	{
		public ValidarCURP_Encabezado Encabezado;
		public string CURP;

		public ValidarCURP_Request()
		{
			Encabezado = new ValidarCURP_Encabezado();
		}
	}

	public class ValidarCURP_Encabezado
	{
		public string SolicitudId;
		public string InstitucionId;
		public string FolioCliente;
		public string TipoProceso;
	}

	public class ValidarCURP_Response
	{
		public bool curpValido;
		public string apellidoPaterno;
		public string apellidoMaterno;
		public string nombre;
		public string sexo;
		public string fechaNacimiento;
		public string entidadFederativaNacimiento;
		public string claveNacionalidad;
		public int tipoDocumentoProbatorio;
		public string estatusCURP;
		public string digestivoEntrada;
		public string digestivoSalida;
		public string timeStamp;
		public string digestivoTimeStamp;
		public string fechaValidacion;
		public string codigoRespuestaCCB;
		public string descripcionRespuestaCCB;
		public string codigoRespuestaRENAPO;
		public string descripcionRespuestaRENAPO;
	}
	#endregion
	#endregion

	#region requestcalificawsq
	public class requestcalificawsq
	{
		public string wsq;
	}
	#endregion
	/// <summary>
	/// Run-time state for a single service execution: private input data, a log, the dynamic
	/// request built from the input, and the response objects. The expected order is construct with
	/// the configured data, SetInner extra values, GetAndCheckRequiredData, fill returnObj and
	/// AddLog, then PrepareResponse.
	/// </summary>
	public class InnerOutterDataServicio
	{
		#region Fields

		/// <summary>
		/// Input store read by GetInner; GetAndCheckRequiredData reads it only through GetInner.
		/// </summary>
		private Dictionary<string, object> InnerData { get; set; }

		/// <summary>
		/// Entries added by AddLog; they reach the caller only when PrepareResponse sees showlog
		/// set to true.
		/// </summary>
		private Dictionary<string, object> log = new Dictionary<string, object>();
		#endregion

		#region Public Fields

		/// <summary>
		/// Starts as an empty ExpandoObject; GetAndCheckRequiredData replaces it, and
		/// PrepareResponse needs it to stay a string-keyed dictionary.
		/// </summary>
		public dynamic requestObj = new ExpandoObject();
		public AjaxResponse response = new AjaxResponse();
		/// <summary>
		/// Output payload that PrepareResponse places into response.ReturnedObject.
		/// </summary>
		public dynamic returnObj = new ExpandoObject();
		#endregion

		#region Constructors
		/// <summary>
		/// Iniicializar la clase con los datos base que vienen en el JSON de configuracion, si habia alguno
		/// </summary>
		/// <param name="data"></param>
		public InnerOutterDataServicio(Dictionary<string, object> data = null)
		{
			InnerData = new Dictionary<string, object>();
			if (data != null)
			{
				// The passed dictionary is kept by reference, so later SetInner calls also change
				// the caller's dictionary.
				InnerData = data;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Metodo para añadir el dato al conjunto de informacion interna reservada para la ejecucion de la clase
		/// </summary>
		/// <param name="key"></param>
		/// <param name="data"></param>
		public void SetInner(string key, object data)
		{
			if (InnerData == null)
			{
				InnerData = new Dictionary<string, object>();
			}
			// An existing key is overwritten instead of added, so repeated calls with the same key
			// keep only the last value.
			if (InnerData.ContainsKey(key))
			{
				InnerData[key] = data;
				return;
			}
			InnerData.Add(key, data);
		}

		/// <summary>
		/// Metodo para obtener un dato del conjunto de informacion interna
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="key"></param>
		/// <returns></returns>
		public T GetInner<T>(string key)
		{
			if (InnerData == null)
			{
				return default(T);
			}
			// A missing key gives "" when T is string and default(T) otherwise, so a missing int
			// reads as 0 and a missing bool as false.
			if (!InnerData.ContainsKey(key))
			{
				if (typeof(T) == typeof(string))
				{
					return (T)(object)"";
				}
				return default(T);
			}

			object theData = InnerData[key];
			try
			{
				// A stored value that already has type T is returned as is, with no conversion.
				if (theData is T)
				{
					return (T)theData;
				}
				else
				{
					// Other values go through a JSON round trip: a value stored as long 5 and read
					// as int is written as 5 and read back as 5, and a JObject read as a class is
					// mapped field by field.
					return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(theData));
				}
			}
			catch (Exception e)
			{
				// A conversion failure is logged and gives default(T) instead of throwing, so a
				// bad value looks the same as a missing one to callers.
				LoggerManager.LogError("Error del sistema: {0}", e);
				return default(T);
			}
		}

		/// <summary>
		/// Crear una tupla con el nombre, tipo y si el campo es requerido o no para el metodo GetAndCheckRequiredData
		/// </summary>
		/// <param name="name"></param>
		/// <param name="type"></param>
		/// <param name="required"></param>
		/// <returns></returns>
		public Tuple<string, Type, bool> TupleData(string name, Type type, bool required)
		{
			// Item1 is the key looked up in the store, Item2 the type to read it as, and Item3
			// whether an empty value is an error.
			return new Tuple<string, Type, bool>(name, type, required);
		}

		public void AddLog(string name, object value)
		{
			// Dictionary.Add throws if the same name is logged twice.
			log.Add(name, value);
		}

		/// <summary>
		/// Preparar la respuesta de salida del servicio
		/// </summary>
		public void PrepareResponse()
		{
			// The cast works because requestObj holds an ExpandoObject; checking the key first
			// keeps the dynamic read below from failing when showlog was never set.
			IDictionary<string, object> theProperties = (IDictionary<string, object>)requestObj;
			if (theProperties.ContainsKey("showlog")) //Verificar si se necesita hacer el log o no
			{
				// Read dynamically, so showlog is expected to hold a bool, as
				// GetAndCheckRequiredData stores it.
				if (requestObj.showlog)
				{
					returnObj.log = log;
				}
			}
			// ReturnedObject is set whether or not the log was attached.
			response.ReturnedObject = returnObj;
		}

		/// <summary>
		/// Metodo para extraer los info
		/// Extraer la informacion necesaria del DLL para que se ejecute, añadiri como elemento a la propiedad "request" del objeto "thisInnerOutter"
		/// y chequera que todos los elementos esten
		/// </summary>
		public void GetAndCheckRequiredData(List<Tuple<string, Type, bool>> fields)
		{
			//Generando la lista de argumentos que el dll recibe
			StringBuilder sberrors = new StringBuilder();
			// The expando is filled key by key and becomes requestObj, so each field name turns
			// into a dynamic property, for example requestObj.Folio.
			IDictionary<string, object> expando = new ExpandoObject();
			try
			{
				foreach (var tupleinfo in fields)
				{
					// Reflection calls GetInner<T> with T taken from Item2, so each value goes
					// through the same lookup, default and conversion rules; a repeated field name
					// makes Add throw, which the catch below reports as an error.
					expando.Add(tupleinfo.Item1, Convert.ChangeType(this.GetType().GetMethod("GetInner").MakeGenericMethod(new Type[] { tupleinfo.Item2 }).Invoke(this, new object[] { tupleinfo.Item1 }), tupleinfo.Item2));
				}

				//Chequeando los campos que son requeridos en la lista de parametros
				foreach (var i in expando)
				{
					{
						// First finds the tuple whose name matches this entry to read its required
						// flag; optional fields are never checked.
						if (fields.First(a => a.Item1 == i.Key).Item3)
						{
							//Si el campo es necerario y viene nulo, crear un mensaje de error y añadirlo a una lista de contenedores de errores
							if (expando[i.Key] == null)
							{
								sberrors.AppendLine("No se especifico el parametro " + i.Key + " o esta vacio");
							}
							//Si no es nulo el contenido, Verificar que no este vacio (En el caso de objetos y strings vacios y en el caso de numeros que sea mayor estricto que cero
							else
							{
								Type t = expando[i.Key].GetType();
								object o = expando[i.Key];
								if (t.IsGenericType)
								{
									if (o == null)
									{
										sberrors.AppendLine("No se especifico el parametro " + i.Key + " o esta vacio");
									}
								}
								else if (t.Namespace.ToLower() != "system")
								{
									if (o == null)
									{
										sberrors.AppendLine("No se especifico el parametro " + i.Key + " o esta vacio");
									}
								}
								// Required strings fail when empty or whitespace, and required
								// int, long or decimal values fail when zero or negative. For
								// example, a required GrupoId missing from the store reads as 0
								// and gives the "menor/igual a 0" message.
								switch (o)
								{
									case string a when !string.IsNullOrWhiteSpace(a):
										{
											break;
										}
									case string a when string.IsNullOrWhiteSpace(a):
										{
											sberrors.AppendLine("No se especifico el parametro " + i.Key + " o esta vacio");
											break;
										}
									case int a when a > 0:
										{
											break;
										}
									case int a when a <= 0:
										{
											sberrors.AppendLine("No se especifico el parametro " + i.Key + " o es menor/igual a 0");
											break;
										}
									case long a when a > 0:
										{
											break;
										}
									case long a when a <= 0:
										{
											sberrors.AppendLine("No se especifico el parametro " + i.Key + " o es menor/igual a 0");
											break;
										}
									case decimal a when a > 0:
										{
											break;
										}
									case decimal a when a <= 0:
										{
											sberrors.AppendLine("No se especifico el parametro " + i.Key + " o es menor/igual a 0");
											break;
										}
									// Other types, such as bool, double or non-empty objects, pass
									// whatever their value, so a required bool set to false is
									// accepted.
									default:
										{
											break;
										}
								}
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				// Failures in conversion or lookup are collected as messages instead of stopping
				// execution, so showlog and RutaDll are still added below.
				sberrors.AppendLine(string.Format("Error de sistema {0}", e));
			}
			// showlog and RutaDll are added for every call; with no stored value they read as
			// false and "".
			expando.Add("showlog", GetInner<bool>("showlog"));
			expando.Add("RutaDll", GetInner<string>("RutaDll"));
			// requestObj is replaced before the check below, so a caller that catches the
			// exception still sees every value that was read.
			requestObj = expando;
			if (sberrors.Length > 0)
			{
				// All messages are joined one per line into a single exception, so the caller gets
				// every missing or empty parameter in one error.
				throw new Exception(sberrors.ToString());
			}
		}

		#endregion
	}
}
