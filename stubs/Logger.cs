// Stand-in for the IXVANOR.External.Logger component, which no registry serves:
// it writes each message, with its level, to standard error.
using System;

namespace IXVANOR.External.Logger
{
    public static class Logger
    {
        public static void Info(string message)
        {
            Console.Error.WriteLine("INFO: " + message);
        }

        public static void Error(string message)
        {
            Console.Error.WriteLine("ERROR: " + message);
        }

        public static void Error(Exception exception)
        {
            Error(exception.ToString());
        }
    }
}
