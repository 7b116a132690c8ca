/*
 * Counts milliseconds fed in through Update and raises Elapsed when the count reaches Interval,
 * keeping the remainder for the next period; its counter, enabled flag and interval are saved and
 * loaded through the persistence context.
 */
using System;
using EltaZo.Libraries.Common.Persistence;

namespace EltaZo.Libraries.Common
{
    public class XnaTimer : ISerializable
    {
        public int _currentTime;

        private int _interval;

        private bool _enabled;

        public int Interval
        {
            get
            {
                return _interval;
            }

            set
            {
                _interval = value;
            }
        }
        public bool Enabled
        {
            get
            {
                return _enabled;
            }

            set
            {
                _enabled = value;
            }
        }

        public event Action Elapsed;

        public void Update(int milliseconds)
        {
            if (!Enabled) return;
            _currentTime += milliseconds;

            // Elapsed fires at most once per Update: with Interval 100, Update(250) from 0 raises
            // it once and leaves 50.
            if (_currentTime < Interval) return;

            Elapsed?.Invoke();

            // With Interval 0 the event fires on each enabled Update and the count is left to
            // grow.
            if (Interval == 0) return;
            _currentTime %= Interval;
        }

        public void Stop()
        {
            Enabled = false;
            _currentTime = 0;
        }

        public void ResetAndStart()
        {
            _currentTime = 0;
            Enabled = true;
        }

        public void Reset()
        {
            _currentTime = 0;
        }

        public void Serialize(ISerializingContext context)
        {
            context.Serialize("CurrentTime", ref _currentTime);
            context.Serialize("Enabled", ref _enabled);
            context.Serialize("Interval", ref _interval);
        }
    }
}
