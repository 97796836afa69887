/*
 * Defines a logger contract with a fixed GUID for interop, where every call names the LogType it
 * writes to. A factory hands out one logger per LogType.
 */
using System;
using System.Runtime.InteropServices;

namespace Zaldazo.Utilities.Logging
{
    [Guid( "2C7C22DB-C793-416A-8185-DCAE8E915512" )]
    public interface ILog
    {
        void Error( LogType type, string message );
        void Warn( LogType type, string message );
        void Info( LogType type, string message );
        void Debug( LogType type, string message );
        void TraceEnter( LogType type, string className, string methodName );
        void TraceExit( LogType type, string className, string methodName );
        /// <summary>
        /// text is passed by ref, so the argument must be an assignable string variable, not a
        /// constant or a property.
        /// </summary>
        void LongText( LogType type, string dumpDesc, ref string text );
        void DumpEnvironment( LogType type );
        string LogPath();
    }

    [Guid( "B7C2CB7A-0E5B-464e-A6C3-4F866B8793F4" )]
    public interface ILogFactory
    {
        ILog GetInstanceInterop( LogType type );
    }
}
