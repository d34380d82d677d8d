/*
 * Writes application log lines through log4net to a size-rolled file named per host and logger
 * name. Each LogInfo or LogError call first runs CheckKlazz, which on first use builds and
 * attaches the file appender under a lock, and on every call stores the calling Type.Method in the
 * thread's Klazz property. The message is then prefixed with a session or activity id and written
 * through the logger named by LoggerName. The logger name and the Usuario property are static, so
 * SetLoggerName and ChangeUser affect every later message in the process.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Level = log4net.Core.Level;

namespace GenericClass
{
    public class LoggerManager
    {

        private static string _loggername;
        /// <summary>
        /// Falls back to GenericLogger whenever the stored name is null, empty or whitespace;
        /// SetLoggerName filters only null and empty, so a whitespace name also ends up as the
        /// default.
        /// </summary>
        private static string LoggerName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_loggername))
                    _loggername = "GenericLogger";
                return _loggername;
            }
            set => _loggername = value;
        }

        public static void SetLoggerName(string name)
        {
            if(!string.IsNullOrEmpty(name))
                LoggerName = name;
        }
        public static string GetLoggerName()
        {
            return LoggerName;
        }


        /// <summary>
        /// Without a RutaLog4Net setting the folder is two levels above the assembly's directory
        /// plus Logs: an assembly in C:\app\bin\x gives C:\app\Logs.
        /// </summary>
        public static string RutaLog4Net {
            get
            {
                if (ConfigurationManager.AppSettings.AllKeys.Any(z => z == "RutaLog4Net") && !string.IsNullOrEmpty(ConfigurationManager.AppSettings["RutaLog4Net"]))
                {
                    return ConfigurationManager.AppSettings["RutaLog4Net"];
                }

                var uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return Path.Combine(Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path)), @"..\..\")), "Logs");
            }
        }
        

        /// <summary>
        /// Inside a web request this is the ASP.NET session id, or null when the request has no
        /// session; elsewhere it is the correlation ActivityId, given a new Guid once while empty
        /// so later messages in that context share it. A blank result becomes 20 random hex
        /// characters that differ on every call.
        /// </summary>
        private static string SessionId
        {
            get
            {
                string session;
                if (HttpContext.Current != null)
                    session = HttpContext.Current.Request.RequestContext.HttpContext.Session?.SessionID;
                else
                {
                    if (Trace.CorrelationManager.ActivityId == Guid.Empty)
                        Trace.CorrelationManager.ActivityId = Guid.NewGuid();
                    session = Trace.CorrelationManager.ActivityId.ToString();
                }
                if (string.IsNullOrWhiteSpace(session))
                    session = Guid.NewGuid().ToString().Replace("-", "").ToLower().Substring(0, 20);
                return session;
            }
        }

        private static ILog Logger => LogManager.GetLogger(LoggerName);

        private static readonly object SetupLock = new object();

        private static void InitLogger()
        {
            // Only the first initialization sets Usuario, so a value already set by ChangeUser is
            // kept.
            if (log4net.GlobalContext.Properties["Usuario"] == null)
                log4net.GlobalContext.Properties["Usuario"] = LoggerName;
            lock (SetupLock)
            {
                // Another thread may have added the appender while this one waited.
                if (!((Hierarchy)LogManager.GetRepository()).GetAppenders().Any(z => z.Name == LoggerName))
                    Setup();
            }
            SetKlazz();
        }

        public static void CheckKlazz()
        {
            Hierarchy h = (Hierarchy)LogManager.GetRepository();
            if (h.GetAppenders().Any(z=>z.Name== LoggerName))
                SetKlazz();
            else
                InitLogger();
        }   

        public static void Setup()
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
            PatternLayout logFileLayout = new PatternLayout
            {
                ConversionPattern = "%date{dd-MM-yyyy HH:mm:ss.fff}_! %level_! %property{Klazz}_! Usuario:%property{Usuario}_! %message%newline"
            };
            logFileLayout.ActivateOptions();

            // The folder name is the request authority plus the application path, or the process
            // name without .exe; localhost:8080 with path /app becomes LOCALHOST8080APP after the
            // replacements below.
            string host = HttpContext.Current != null
                ? (HttpContext.Current.Request.ApplicationPath == "/"
                    ? HttpContext.Current.Request.Url.Authority
                    : HttpContext.Current.Request.Url.Authority +
                      HttpContext.Current.Request.ApplicationPath)
                : AppDomain.CurrentDomain.FriendlyName.Replace(".exe", "");

            host = host.Replace(":", "").Replace(".", "").Replace("\\", "").Replace("/", "").ToUpper();

            // Rolls by size at 5MB keeping 6 backups, and MinimalLock opens the file only for each
            // write so other processes can write the same file. The appender's name equals
            // LoggerName, which is how CheckKlazz and InitLogger tell that setup already ran.
            var fileAppender = new RollingFileAppender
            {
                Layout = logFileLayout,
                Name = LoggerName,
                Encoding = System.Text.Encoding.UTF8,
                MaxSizeRollBackups = 6,
                MaximumFileSize = "5MB",
                AppendToFile = true,
                File = Path.Combine(RutaLog4Net, host, LoggerName + ".log"),
                RollingStyle = RollingFileAppender.RollingMode.Size,
                LockingModel = new FileAppender.MinimalLock(),
                StaticLogFileName = true
            };
            fileAppender.ActivateOptions();

            // The appender sits on the root with level All, so every logger in the repository, not
            // only this one, writes to this file.
            hierarchy.Root.AddAppender(fileAppender);
            hierarchy.Root.Level = Level.All;
            hierarchy.Configured = true;
        }

        private static void SetKlazz()
        {
            var stackTrace = new StackTrace();
            StackFrame[] stackFrames = stackTrace.GetFrames();
            string caller = string.Empty;
            foreach (var stack in stackFrames)
            {
                if (stack.GetMethod().ReflectedType == null) continue;
                // new StackFrame() refers to SetKlazz itself, so every frame whose type name
                // contains LoggerManager is skipped and the first frame outside this class becomes
                // Klazz; it stays empty if no such frame exists.
                if (stack.GetMethod().ReflectedType.Name.Contains(new StackFrame().GetMethod().DeclaringType.Name)) continue;
                caller = stack.GetMethod().ReflectedType.Name + "." + stack.GetMethod().Name;
                break;
            }

            // ThreadContext keeps the value per thread, so concurrent callers each log their own
            // caller.
            log4net.ThreadContext.Properties["Klazz"] = caller;
        }

        public static void ChangeUser(string user)
        {
            if (!string.IsNullOrWhiteSpace(user))
                log4net.GlobalContext.Properties["Usuario"] = user;
        }

        private static string PrepareMessage(string message)
        {
            return $"{SessionId}; {message}";
        }



        public static void LogInfo(string message, params object[] args)
        {
            CheckKlazz();
            if (args.Length == 0)
                Logger.Info(PrepareMessage(message));
            else
                Logger.InfoFormat(PrepareMessage(message), args);
        }

        public static void LogError(string message, params object[] args)
        {
            CheckKlazz();
            if (args.Length == 0)
                Logger.Error(PrepareMessage(message));
            else
                Logger.ErrorFormat(PrepareMessage(message), args);
        }

    }
}
