// Small replacement for the outside library ValteMex.Logging: hands messages on to System.Diagnostics.Trace.
using System.Diagnostics;

namespace ValteMex.Logging
{
    public class Log
    {
        public void ErrorFormat(string format, params object[] args)
        {
            Trace.TraceError(format, args);
        }
    }
}
