/*
 * Polls whether a device is connected and raises ConnectionChanged whenever the state differs from
 * the last one seen. Monitor reads the starting state on the calling thread, then a long-running
 * task loops and sleeps _poolingInterval milliseconds between checks. Each check creates a fresh
 * wrapper from the factory and disposes it afterwards.
 */
namespace ElsaFen.LANDENEX.AccuWinPro.ViewModel
{
	using System;
	using System.Threading;
	using System.Threading.Tasks;
	using DeviceCommunication;
	using Logger;

	public class DeviceConnectionMonitor
	{
		private readonly IUNutmegdllWrapperFactory _unutmegdllWrapperFactory;
		private readonly int _poolingInterval;

		public event Action ConnectionChanged;

		public DeviceConnectionMonitor(IUNutmegdllWrapperFactory unutmegdllWrapperFactory, int poolingInterval)
		{
			_unutmegdllWrapperFactory = unutmegdllWrapperFactory;
			_poolingInterval = poolingInterval;
		}

		public void Monitor()
		{
			var lastDeviceConnectionState = IsDeviceConnected();
			Task.Factory.StartNew(() => MonitorContinuously(lastDeviceConnectionState), TaskCreationOptions.LongRunning);
		}

		private void MonitorContinuously(bool lastDeviceConnectionState)
		{
			int errorCount = 0;
			while (true)
			{
				try
				{
					lastDeviceConnectionState = MonitorDevice(lastDeviceConnectionState);
					errorCount = 0;
				}
				catch (Exception ex)
				{
					Log.Instance.WriteException(string.Empty, ex);
					errorCount++;
					// Ten consecutive failures end the loop for good; a successful check resets
					// the count, so scattered errors never stop it.
					if (errorCount == 10)
						break;
				}
				Thread.Sleep(_poolingInterval);
			}
		}

		private bool MonitorDevice(bool lastDeviceConnectionState)
		{
			bool deviceConnectionState = IsDeviceConnected();
			if (deviceConnectionState != lastDeviceConnectionState)
			{
				lastDeviceConnectionState = deviceConnectionState;
				// This is raised on the polling task's thread, not the UI thread.
				ConnectionChanged?.Invoke();
			}
			return lastDeviceConnectionState;
		}

		public bool IsDeviceConnected()
		{
			using (var unutmegdllWrapper = _unutmegdllWrapperFactory.CreateUNutmegdllWrapper())
			{
				return unutmegdllWrapper.IsDeviceCurrentlyConnected();
			}
		}
	}
}
