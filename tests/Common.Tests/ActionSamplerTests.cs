/*
 * Checks ActionSampler's gate. A call runs the wrapped delegate and returns its result only once
 * the interval has passed; otherwise it returns the NotExecuted sentinel. A recording delegate
 * lists which arguments actually got through.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Xunit;

namespace Torrimex.Navsuite.Common.Tests
{
    public class ActionSamplerTests
    {
        /// <summary>
        /// Collects each argument Double receives, so a test can prove that dropped calls never
        /// reached the delegate.
        /// </summary>
        private List<int> _Calls = new List<int>();

        private int Double(int value)
        {
            _Calls.Add(value);
            return value * 2;
        }

        [Fact]
        public void RequestExecute_RunsOnlyOnceIntervalHasPassed()
        {
            ActionSampler hourly = new ActionSampler(new Func<int, int>(Double), TimeSpan.FromHours(1));
            // An hour cannot pass during the test, so even the first call is dropped.
            Assert.Same(ActionSampler.NotExecuted, hourly.RequestExecute(1));

            ActionSampler sampler = new ActionSampler(new Func<int, int>(Double), TimeSpan.FromMilliseconds(80));
            // 400ms is five times the 80ms interval, which leaves slack on a slow machine; the
            // call made right after it is dropped.
            Thread.Sleep(400);
            Assert.Equal(4, sampler.RequestExecute(2));
            Assert.Same(ActionSampler.NotExecuted, sampler.RequestExecute(3));

            Assert.Equal(new[] { 2 }, _Calls);
        }

        [Fact]
        public void RequestExecute_ZeroIntervalNeverRuns()
        {
            ActionSampler sampler = new ActionSampler(new Func<int, int>(Double), TimeSpan.Zero);
            Thread.Sleep(100);

            Assert.Same(ActionSampler.NotExecuted, sampler.RequestExecute(1));
            Assert.Empty(_Calls);
        }

        [Fact]
        public void RequestExecute_ThrowingDelegateLeavesClockAlone()
        {
            bool thrown = false;
            Func<int> failOnce = () =>
            {
                if( !thrown )
                {
                    thrown = true;
                    throw new InvalidOperationException();
                }
                return 7;
            };
            ActionSampler sampler = new ActionSampler(failOnce, TimeSpan.FromMilliseconds(80));
            Thread.Sleep(400);

            // The delegate's exception comes back wrapped in TargetInvocationException. The very
            // next call still runs, so a failed run does not restart the wait.
            TargetInvocationException ex = Assert.Throws<TargetInvocationException>(() => sampler.RequestExecute());
            Assert.IsType<InvalidOperationException>(ex.InnerException);
            Assert.Equal(7, sampler.RequestExecute());
        }
    }
}
