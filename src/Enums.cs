/*
 * Declares the enumerations the program uses for service selection, SMS kinds, scan and capture
 * modes, attachment kinds and fingerprint positions. Every member has an explicit number, so
 * casting an int to one of these types maps by value, and renumbering a member changes what an
 * existing number means.
 */
namespace GenericClass
{
    /// <summary>
    /// Numbered 0 to 9 without gaps; the member names are lowercase, so ToString on a value yields
    /// the lowercase text exactly as written.
    /// </summary>
    public enum EnumTipoServicio
    {
        folioautomatico = 0,
        ocratt = 1,
        ocrine = 2,
        ocrcfe = 3,
        ocrcea = 4,
        ocrtelmex = 5,
        saassirh = 6,
        sendsms = 7,
        sepomex = 8,
        comparefaces = 9
    }
    public enum ServiciosGenericosInternos
    {
        FolioAutomatico = 0,
        Registro = 1,
        RegistroPinSms = 2,
        ValidateSmsCode = 3,
        ValidaCodigoPostal = 4,
        EnviaCorreoAutorizacion = 5,
        ActivarRegistro = 6,
        ExisteUsuario = 7,
        ObtieneSaasSirh = 8,
        Login = 9,
        ResetearPassword = 10,
        CambiarPassword = 11,
        CompareFaces = 12,
        OCRWeb = 13,
        ConsultaCatalogoDocs = 14,
        SolicitayDescargaSellado = 15,
        CustomExecute = 16,
        ConsultaSellado = 17,
        DatosDummieTemporal = 18,
        CrudDummyTabla = 19,
        CertificacionLogalty = 20,
        OlvidePassword = 21
    }


    /// <summary>
    /// Starts at 1, so default(EnumTipoSms), which is 0, is not a named member.
    /// </summary>
    public enum EnumTipoSms
    {
        Registro = 1,
        Credito = 2
    }

    /// <summary>
    /// Enum que define la clasificación de los tipos de scan que podemos realizar
    /// </summary>
    public enum TipoScan
    {
        /// <summary>
        /// Implica escaneo de huella dactilar
        /// </summary>
        Finger = 0,
        /// <summary>
        /// Integra el escaneo de huellas para CURP
        /// </summary>
        FingerSB = 1,
        /// <summary>
        /// Implica la captura de una imagen
        /// </summary>
        Image = 2,
        /// <summary>
        /// Implica la captura de una imagen, para realizar un reconocimiento optico
        /// </summary>
        Ocr = 3,
        /// <summary>
        /// Implica la captura o reproducción de video 
        /// (Tanto la cámara web como la previsualización del video que se capturó) 
        /// </summary>
        Video = 4,
        /// <summary>
        /// Implica la captura o reproducción de sonido
        /// (Tanto el micrófono como la previsualización del sonido que se capturó)
        /// </summary>
        Audio = 5,
        /// <summary>
        /// Implica el escaneo de la imagen del propio rostro para posteriormente realizar el reconocimiento facial.
        /// </summary>
        Face = 6,
        /// <summary>
        /// Integra la validación de los datos del documento PDF
        /// </summary>
        ValidateDocument = 7,
        
        /// <summary>
        /// Numbering jumps from 7 to 90 here, so the scan kinds are not a contiguous range and a
        /// loop from 0 to the highest value would pass through undefined numbers.
        /// </summary>
        GuardaFormato = 90,
        
        BorraAnexo = 91,
    }

    /// <summary>
    /// Runs 1 to 18; apart from DocumentScanner each name starts with a TipoScan member name, but
    /// the numbers have no relation to TipoScan's values.
    /// </summary>
    public enum TipoModoSourceScan
    {
        FingerScanAll = 1,
        FingerScanOne = 2,
        FingerScanAllINE = 3,
        FingerScanAllSB = 4,
        ImageCamera = 5,
        ImageImport = 6,
        ImageScanner = 7,
        ImageViewer = 8,
        OcrCamera = 9,
        OcrImport = 10,
        VideoCamera = 11,
        VideoImport = 12,
        VideoViewer = 13,
        AudioMicrophone = 14,
        AudioImport = 15,
        AudioViewer = 16,
        FaceSelfie = 17,
        DocumentScanner = 18,
    }
    /// <summary>
    /// Its numbers do not line up with TipoScan even where names overlap, so a plain cast from
    /// Audio here (0) to TipoScan gives Finger.
    /// </summary>
    public enum TipoAnexo
    {
        Audio = 0,
        Video = 1,
        Foto = 2,
        Huella = 3,
        Firma = 4,
        Georeferencia = 5,
        Rostro = 6
    }

    #region Huellas
    /// <summary>
    /// Tipo de dedo que se escaneo
    /// </summary>
    public enum FingerTypeEnum
    {
        /// <summary>
        /// Nothing is 0, so an unset value reads as Nothing; 1 to 10 are single fingers, then 11 to
        /// 13 are the palms and both thumbs.
        /// </summary>
        Nothing = 0,
        RightThumb = 1,
        RightIndex = 2,
        RightMiddle = 3,
        RightRing = 4,
        RightLittle = 5,
        LeftThumb = 6,
        LeftIndex = 7,
        LeftMiddle = 8,
        LeftRing = 9,
        LeftLittle = 10,
        LeftPalm = 11,
        RightPalm = 12,
        BothThumbs = 13,
        /// <summary>
        /// TD members are 80 plus the finger's number modulo 10 and PD members 90 plus it:
        /// RightIndex is 2, giving 82 and 92, while LeftLittle is 10 and wraps to 80 and 90.
        /// </summary>
        RightThumbTD = 81,
        RightThumbPD = 91,
        RightIndexTD = 82,
        RightIndexPD = 92,
        RightMiddleTD = 83,
        RightMiddlePD = 93,
        RightRingTD = 84,
        RightRingPD = 94,
        RightLittleTD = 85,
        RightLittlePD = 95,
        LeftThumbTD = 86,
        LeftThumbPD = 96,
        LeftIndexTD = 87,
        LeftIndexPD = 97,
        LeftMiddleTD = 88,
        LeftMiddlePD = 98,
        LeftRingTD = 89,
        LeftRingPD = 99,
        LeftLittleTD = 80,
        LeftLittlePD = 90
    };

    /// <summary>
    /// Enumeración de los tipos de dedos detectados automáticamente
    /// </summary>
    public enum MissingFingerTypeEnum
    {
        /// <summary>
        /// Values 1 to 10 equal the matching single-finger values of FingerTypeEnum, so a cast
        /// between the two keeps the same finger; the first member is spelled RigthThumb.
        /// </summary>
        RigthThumb = 1,
        RightIndex = 2,
        RightMiddle = 3,
        RightRing = 4,
        RightLittle = 5,
        LeftThumb = 6,
        LeftIndex = 7,
        LeftMiddle = 8,
        LeftRing = 9,
        LeftLittle = 10
    }
    /// <summary>
    /// Enumera las posibles causas por las que el dedo quedó detectado como faltante
    /// </summary>
    public enum MissingFingerCause
    {
        Temporary = 1,
        Permanent = 2
    }
    #endregion
}
