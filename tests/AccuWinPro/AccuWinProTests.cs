/*
 * Tests DeviceConnectionMonitor, which repeatedly queries a device's connection state and raises
 * ConnectionChanged, along with the export button states. A scripted fake serves as both the
 * wrapper factory and the wrapper, and it answers only the connection query. The fake counts calls
 * atomically because the monitor keeps calling it while the test thread waits in WaitFor. The
 * export tests apply each IExportState to a small context and check the state and enabled flag it
 * sets.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using ElsaFen.LANDENEX.AccuWinPro.ViewModel;
using ElsaFen.LANDENEX.AccuWinPro.ViewModel.Exports.States;
using ElsaFen.LANDENEX.DeviceCommunication;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.AccuWinPro
{
    public class DeviceConnectionMonitorTests
    {
        // Answers IsDeviceCurrentlyConnected from a script; past its end it repeats the last answer.
        // From call number ThrowFrom on, it throws instead.
        private class Device : IUNutmegdllWrapperFactory, IUNutmegdllWrapper
        {
            private readonly bool[] _answers;
            /// <summary>
            /// This field is public so tests can wait on and assert the count; it is written
            /// through Interlocked.
            /// </summary>
            public int Calls;
            public int ThrowFrom = int.MaxValue;

            public Device(params bool[] answers) { _answers = answers; }

            public IUNutmegdllWrapper CreateUNutmegdllWrapper() { return this; }

            public bool IsDeviceCurrentlyConnected()
            {
                // The count rises before the throw check, so throwing calls are counted too; call
                // is zero-based.
                int call = Interlocked.Increment(ref Calls) - 1;
                if (call >= ThrowFrom) throw new InvalidOperationException("no device");
                // Math.Min holds the index at the last answer once the script runs out.
                return _answers[Math.Min(call, _answers.Length - 1)];
            }

            public void Dispose() { }
            /// <summary>
            /// Every other wrapper member throws, so any use of them by the monitor surfaces as an
            /// exception.
            /// </summary>
            public int Initalize(IntPtr windowHandle, int message) { throw new NotSupportedException(); }
            public ushort OpenPort(ushort portNumber) { throw new NotSupportedException(); }
            public ushort WakeUpDevice(ref ushort bpCount) { throw new NotSupportedException(); }
            public bool IsCbpEnabled() { throw new NotSupportedException(); }
            public Collection<TM250BPRec> GetBpData(ushort bpCount) { throw new NotSupportedException(); }
            public bool UploadConfig(TM250Params configurationParameters) { throw new NotSupportedException(); }
            public TM250Params DownLoadConfig() { throw new NotSupportedException(); }
            public ushort ClosePort() { throw new NotSupportedException(); }
            public bool IsPortOpen() { throw new NotSupportedException(); }
            public Collection<TM250Event> GetEventCodes() { throw new NotSupportedException(); }
            public Collection<TM250Comment> GetComments() { throw new NotSupportedException(); }
            public Collection<TcbpDataflashReadingRec> GetCBpWaveFormData() { throw new NotSupportedException(); }
            public bool EraseStudyFromMonitor(ushort portNumber) { throw new NotSupportedException(); }
            public bool EnableLogging(bool enable) { throw new NotSupportedException(); }
            public bool SetLogFilePath(string logfilePath) { throw new NotSupportedException(); }
            public bool Cancel() { throw new NotSupportedException(); }
        }

        private static void WaitFor(Func<bool> done)
        {
            // Checks up to 500 times at 10 ms intervals, about five seconds in all, and returns
            // either way; the assertions after it decide.
            for (int i = 0; i < 500 && !done(); i++) Thread.Sleep(10);
        }

        [Fact]
        public void Monitor_RaisesConnectionChangedOncePerChange()
        {
            // initial state: not connected; then plugged in, stays, unplugged, stays
            var device = new Device(false, true, true, false, false);
            // The first answer sets the starting state without raising the event.
            var monitor = new DeviceConnectionMonitor(device, 5);
            int changes = 0;
            monitor.ConnectionChanged += () => Interlocked.Increment(ref changes);

            monitor.Monitor();
            WaitFor(() => device.Calls >= 8);

            // There are two transitions: false to true at the second call and true to false at the
            // fourth. Repeated false answers afterwards raise nothing.
            Assert.Equal(2, changes);
        }

        [Fact]
        public void Monitor_StopsPollingAfterTenErrors()
        {
            // The first call answers false, and every later call throws.
            var device = new Device(false) { ThrowFrom = 1 };
            var monitor = new DeviceConnectionMonitor(device, 1);
            monitor.Monitor();

            WaitFor(() => device.Calls >= 11);
            // The extra pause gives a stray twelfth call time to show up.
            Thread.Sleep(100);

            // One good call plus ten failing ones makes exactly 11.
            Assert.Equal(11, device.Calls);
        }
    }

    public class ExportButtonStateTests
    {
        private class Button : IExportButtonStateContext
        {
            public ExportButtonState ExportButtonState { get; set; }
            public bool IsExportButtonEnabled { get; set; }
        }

        [Theory]
        [InlineData(typeof(ReadyState), ExportButtonState.Ready, true)]
        [InlineData(typeof(InProgressState), ExportButtonState.InProgress, false)]
        [InlineData(typeof(SuccessState), ExportButtonState.Success, false)]
        [InlineData(typeof(FailedState), ExportButtonState.Failed, false)]
        [InlineData(typeof(DisabledState), ExportButtonState.Disabled, false)]
        public void State_SetsButton(Type stateType, ExportButtonState expected, bool enabled)
        {
            // The flag starts at the opposite of the expected value, so the assertion proves the
            // state sets it.
            var button = new Button { IsExportButtonEnabled = !enabled };
            ((IExportState)Activator.CreateInstance(stateType, true)).UpdateExportButton(button);

            // Only ReadyState enables the button.
            Assert.Equal(expected, button.ExportButtonState);
            Assert.Equal(enabled, button.IsExportButtonEnabled);
        }
    }
}
