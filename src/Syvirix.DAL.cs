namespace Syvirix.DAL
{
    /// <summary>
    /// Motor de base de datos que indica el parametro TipoBD de la configuracion
    /// </summary>
    public enum eTipoBD
    {
        SQLServer = 0,
        Oracle = 1,
        Otro = 2
    }

    public class CDataAccessLayer
    {
        /// <summary>
        /// Segundos que espera un comando antes de cancelarse
        /// </summary>
        public static int CommandTimeout { get; set; } = 30;
    }
}
