/*
 * Times a using block when DebugFields.DebugMode is on at construction, and on Dispose reports the
 * milliseconds under its name to DebugFields.AddElapsedTime. With debug mode off, nothing is timed
 * and ElapsedMilliseconds returns -1.
 */
using System;
using System.Diagnostics;

namespace EltaZo.Libraries.Infrastructure
{
    public class PerformStopwatch : IDisposable
    {
        private readonly string _name;
        private readonly Stopwatch _sw;

        public PerformStopwatch(string name)
        {
            if (!DebugFields.DebugMode)
                return;

            _sw = new Stopwatch();
            _name = name;

            _sw.Start();
        }

        public long ElapsedMilliseconds
        {
            get
            {
                if (_sw == null)
                    return -1;

                return _sw.ElapsedMilliseconds;
            }
        }

        public void Dispose()
        {
            if (_sw == null)
                return;

            _sw.Stop();

            DebugFields.AddElapsedTime(_name, _sw.ElapsedMilliseconds);
        }
    }
}
