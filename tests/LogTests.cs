/*
 * Writes through LoggerManager and reads the log file back to check each line's layout, user and
 * target file. Parallel runs are turned off because the logger name and the user are set through
 * static calls, and tests running at once would mix them into each other's lines.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GenericClass.Tests
{
    public class LogTests
    {
        private static string LineWith(string loggerName, string text)
        {
            // The folder is the app domain name, stripped of .exe, colons, dots and slashes, then
            // upper-cased: a name such as my.tests.exe gives MYTESTS.
            var host = AppDomain.CurrentDomain.FriendlyName.Replace(".exe", "").Replace(":", "").Replace(".", "").Replace("\\", "").Replace("/", "").ToUpper();
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LoggerManager.RutaLog4Net, host, loggerName + ".log");
            // Single fails unless exactly one line holds the text, which is why each run's
            // messages carry a new GUID.
            return File.ReadAllLines(file).Single(l => l.Contains(text));
        }

        [Fact]
        public void LinesGoToTheLoggerFileWithDateLevelCallerAndUser()
        {
            var id = Guid.NewGuid().ToString("N");
            var start = @"^\d\d-\d\d-\d{4} \d\d:\d\d:\d\d\.\d{3}_! ";
            var caller = "_! LogTests.LinesGoToTheLoggerFileWithDateLevelCallerAndUser_! ";
            LoggerManager.SetLoggerName("Prueba");
            LoggerManager.ChangeUser("ana");
            LoggerManager.LogInfo("inicio " + id);
            LoggerManager.LogError("fallo {0} {1}", id, 5);
            Assert.Matches(start + "INFO" + caller + @"Usuario:ana_! \S+; inicio " + id + "$", LineWith("Prueba", "inicio " + id));
            Assert.Matches(start + "ERROR" + caller + @"Usuario:ana_! \S+; fallo " + id + " 5$", LineWith("Prueba", "fallo " + id));

            LoggerManager.SetLoggerName("Otro");
            LoggerManager.ChangeUser("luis");
            LoggerManager.LogInfo("otro {0}", id);
            Assert.Matches(start + "INFO" + caller + @"Usuario:luis_! \S+; otro " + id + "$", LineWith("Otro", "otro " + id));
        }
    }
}
