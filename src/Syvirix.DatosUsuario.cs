namespace Syvirix.DatosUsuario
{
    /// <summary>
    /// Datos del usuario del sistema
    /// </summary>
    public class Usuario
    {
    }
}
