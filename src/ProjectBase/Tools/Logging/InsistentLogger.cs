/*
 * Wraps another logger so that its failures never reach the caller. Write and the timer callback
 * share one queue and one failing flag under a lock on the queue. A failed flush sets the flag and
 * arms a one-shot timer. While the flag is set, Write only queues, and each retry either drains
 * the whole queue or rearms the timer.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace ProjectBase.Tools.Logging
{
    /// <summary>
    /// Hands each line to an inner logger; while it fails, keeps up to capacity lines (the oldest dropped)
    /// and retries every retryTime milliseconds, delivering them in order. Logging through it never throws.
    /// </summary>
    public class InsistentLogger : Logger
    {
        private readonly Logger _inner;
        private readonly int _capacity;
        private readonly int _retryTime;
        /// <summary>
        /// Pending entries, oldest first; the timer thread and the writers only touch it while
        /// holding its lock.
        /// </summary>
        private readonly Queue<KeyValuePair<LogSeverity, string>> _pending = new Queue<KeyValuePair<LogSeverity, string>>();
        private readonly Timer _timer;
        /// <summary>
        /// Set when a flush fails and cleared only when a flush succeeds; while it is set, Write
        /// leaves delivery to the timer.
        /// </summary>
        private bool _failing;

        public InsistentLogger(Logger inner, int capacity, int retryTime)
        {
            _inner = inner;
            _capacity = capacity;
            _retryTime = retryTime;
            // Created without a due time, so the timer stays idle until the first failure arms it.
            _timer = new Timer(Retry);
        }

        protected internal override void Write(LogSeverity severity, string line)
        {
            lock (_pending)
            {
                // The new entry is queued before flushing, so it is delivered after any older
                // pending lines.
                _pending.Enqueue(new KeyValuePair<LogSeverity, string>(severity, line));
                if (!_failing)
                    Flush();
                // Trimming happens after the flush attempt. With capacity 2 and a failing inner
                // logger, a, b and c leave b and c queued.
                while (_pending.Count > _capacity)
                    _pending.Dequeue();
            }
        }

        private void Retry(object state)
        {
            lock (_pending)
                Flush();
        }

        private void Flush()
        {
            try
            {
                // An entry is dequeued only after its Write succeeds, so a line that failed stays
                // at the head for the next retry.
                for (; _pending.Count > 0; _pending.Dequeue())
                    _inner.Write(_pending.Peek().Key, _pending.Peek().Value);
                _failing = false;
            }
            catch (Exception)
            {
                _failing = true;
                // One-shot: the timer is rearmed after each failure and not at all after a
                // success, so retries stop once the queue has drained.
                _timer.Change(_retryTime, Timeout.Infinite);
            }
        }
    }
}
