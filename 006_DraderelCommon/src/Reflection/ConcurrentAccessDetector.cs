using System;
using System.Threading;

namespace Draderel.Common.Reflection
{
    /// <summary>
    /// Guards an object that must not be used by two threads at once (a shared connection, for
    /// example). Enter marks the calling thread as the user; a second thread entering while the
    /// first has not left gets an InvalidOperationException. The owning thread may enter again.
    /// </summary>
    public class ConcurrentAccessDetector
    {
        private readonly object _locker = new object();
        private Thread _owner;
        private int _depth;

        public void Enter()
        {
            lock (_locker)
            {
                if (_owner != null && _owner != Thread.CurrentThread)
                {
                    throw new InvalidOperationException("Concurrent access detected: already used by thread " + _owner.ManagedThreadId);
                }
                _owner = Thread.CurrentThread;
                _depth++;
            }
        }

        public void Leave()
        {
            lock (_locker)
            {
                if (_owner != Thread.CurrentThread)
                {
                    return;
                }
                if (--_depth <= 0)
                {
                    _depth = 0;
                    _owner = null;
                }
            }
        }

        /// <summary>
        /// Leaves and hands back the value, so the caller can write "return detector.Leave(x)" or
        /// "throw detector.Leave(e)".
        /// </summary>
        public T Leave<T>(T value)
        {
            Leave();
            return value;
        }
    }
}
