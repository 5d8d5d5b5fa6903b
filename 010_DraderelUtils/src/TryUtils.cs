/*
 * Helpers that rerun a failing action up to a set number of attempts, run several actions while
 * handing each exception to a handler, or run an action with exceptions swallowed. Each Retry
 * overload forwards to a recursive RetryInternal that passes the zero-based attempt number to the
 * action.
 */
using System;
using System.Threading;

namespace Draderel.Utils
{
    public static class TryUtils
    {
        public static void Retry(Action<int> action, int max)
        {
            Retry(action, max, 0);
        }

        public static void Retry(Action<int> action, int max, int sleepTime)
        {
            Retry(action, max, sleepTime, e => true);
        }

        public static void Retry(Action<int> action, int max, int sleepTime, Func<Exception, bool> retry)
        {
            RetryInternal(action, 0, max, sleepTime, retry);
        }

        /// <summary>
        /// max is the total number of attempts; with max 1 or less the first exception is rethrown
        /// at once. The recursion adds a stack frame per attempt.
        /// </summary>
        private static void RetryInternal(Action<int> action, int count, int max, int sleepTime, Func<Exception, bool> retry)
        {
            try
            {
                action(count);
            }
            catch (Exception e)
            {
                if (count + 1 >= max || !retry(e))
                    throw;

                // The wait grows with the attempt: for sleepTime 100 the waits are 0, 100 and 200
                // ms after the first, second and third failure.
                if (sleepTime > 0)
                    Thread.Sleep(count * sleepTime);

                RetryInternal(action, count + 1, max, sleepTime, retry);
            }
        }

        public static T Retry<T>(Func<int, T> action, int max)
        {
            return Retry(action, max, 0);
        }

        public static T Retry<T>(Func<int, T> action, int max, int sleepTime)
        {
            return Retry(action, max, sleepTime, e => true);
        }

        public static T Retry<T>(Func<int, T> action, int max, int sleepTime, Func<Exception, bool> retry)
        {
            return RetryInternal(action, 0, max, sleepTime, retry);
        }

        private static T RetryInternal<T>(Func<int, T> action, int count, int max, int sleepTime, Func<Exception, bool> retry)
        {
            try
            {
                return action(count);
            }
            catch (Exception e)
            {
                if (count + 1 >= max || !retry(e))
                    throw;

                // Unlike the void version, this waits a fixed sleepTime after every failure.
                if (sleepTime > 0)
                    Thread.Sleep(sleepTime);

                return RetryInternal(action, count + 1, max, sleepTime, retry);
            }
        }

        public static void TryAndHandle(Action<Exception> exceptionHandler, params Action[] actions)
        {
            foreach (Action action in actions)
                try
                {
                    action();
                }
                catch (ThreadInterruptedException)
                {
                    throw;
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    exceptionHandler(e);
                }
        }

        public static void Do(Action function)
        {
            DoCatched(function);
        }

        public static void DoCatched(Action function)
        {
            try
            {
                function();
            }
            catch
            {
            }
        }

        /// <summary>
        /// finallyFunction runs whether or not function threw; its own exceptions are not caught.
        /// </summary>
        public static void DoCatched(Action function, Action finallyFunction)
        {
            try
            {
                function();
            }
            catch
            {
            }
            finally
            {
                finallyFunction();
            }
        }
    }
}
