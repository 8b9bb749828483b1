// Stand-in for the maker's Obravel.Logger library: only the members this code calls. Lines go to
// standard error; verbose messages are left out.
using System;

namespace Obravel.Logger
{
    public enum LogLevel
    {
        Verbose,
        Debug,
        Error
    }

    public static class Log
    {
        private const LogLevel MinLevel = LogLevel.Debug;

        public static bool ShouldLog(LogLevel level)
        {
            return level >= MinLevel;
        }

        public static void d(string format, params object[] args)
        {
            Write(LogLevel.Debug, format, args);
        }

        public static void e(string format, params object[] args)
        {
            Write(LogLevel.Error, format, args);
        }

        private static void Write(LogLevel level, string format, object[] args)
        {
            if (ShouldLog(level))
            {
                Console.Error.WriteLine(level + ": " + string.Format(format, args));
            }
        }
    }
}
