/*
 * Runs an action once the counter is zero, the object is armed, and enough countdowns have
 * reported success. The lock is static, so all instances share it, and the action runs while that
 * lock is held.
 */
using System;

namespace Draderel.Common
{
    public class CountDownAction
    {
        private static readonly object Locker = new object();

        public int Count { get; private set; }
        public Action Action { get; private set; }
        public int MinSuccessLimit { get; private set; }

        public int SuccessedCallbacks { get; private set; }
        public bool Armed { get; private set; }

        public CountDownAction(int count, Action action, int minSuccessLimit = 0)
        {
            Count = count;
            Action = action;
            MinSuccessLimit = minSuccessLimit;
        }

        public void CountDown(bool success = false)
        {
            lock (Locker)
            {
                // Countdowns at zero are ignored, including their success. Example: with count 2
                // and limit 1, CountDown(true), CountDown() and then Arm() fires the action.
                if (Count > 0)
                {
                    Count--;
                    Check(success);
                }
            }
        }

        public void CountUp()
        {
            lock (Locker)
            {
                Count++;
            }
        }

        public void Arm()
        {
            lock (Locker)
            {
                Armed = true;
                Check(false);
            }
        }

        private void Check(bool success)
        {
            if (success)
                SuccessedCallbacks++;

            // The action can fire again, for instance after CountUp followed by CountDown, or
            // after a second Arm.
            if (Armed && Count == 0 && SuccessedCallbacks >= MinSuccessLimit)
                Action();
        }
    }
}
