/*
 * Checks single-instance start-up under a fresh pipe-style name. The first call claims the
 * instance, and a second call under the same name returns false and forwards its arguments,
 * including an empty one, to the first call's callback. A generic class's static members are
 * separate for each type argument, so two ISingleInstanceApp types let one process act as both
 * starts.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PhotoRecoveryWPF.CustomizedControl;
using Xunit;

namespace PhotosRecovery.Tests
{
    public class StartTests
    {
        class FirstStart : ISingleInstanceApp { public bool SignalExternalCommandLineArgs(IList<string> args) { return true; } }
        class SecondStart : ISingleInstanceApp { public bool SignalExternalCommandLineArgs(IList<string> args) { return true; } }

        [Fact]
        public async Task SecondStartHandsItsArgumentsToTheFirstAndIsToldToQuit()
        {
            string name = "PhotosRecoveryTest" + System.Guid.NewGuid().ToString("N");
            var received = new TaskCompletionSource<IList<string>>();
            Assert.True(SingleInstance<FirstStart>.InitializeAsFirstInstance(name, new[] { "first.exe" }, a => received.TrySetResult(a)));
            try
            {
                Assert.False(SingleInstance<SecondStart>.InitializeAsFirstInstance(name, new[] { "second.exe", "/silent", "" }, a => { }));
                // Waits at most ten seconds, so the test fails instead of hanging if the arguments
                // never arrive.
                Assert.Same(received.Task, await Task.WhenAny(received.Task, Task.Delay(10000)));
                Assert.Equal(new[] { "second.exe", "/silent", "" }, await received.Task);
            }
            finally
            {
                SingleInstance<SecondStart>.Cleanup();
                SingleInstance<FirstStart>.Cleanup();
            }
        }
    }
}
