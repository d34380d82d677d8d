// Stand-in for Microsoft Enterprise Library (Common, Logging) and ObjectBuilder, which no registry
// serves: only the constructors that GenericClass calls to keep those assemblies referenced.
using System;
using System.ComponentModel;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    public class ByteArrayTypeConverter : TypeConverter
    {
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LoggingException : Exception
    {
    }
}

namespace Microsoft.Practices.ObjectBuilder
{
    public class Builder
    {
    }
}
