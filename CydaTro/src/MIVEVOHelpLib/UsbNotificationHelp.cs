/*
 * Calls back when a device arrives or leaves, through WMI device-change events (Windows). Where
 * WMI is missing, as on Mono, it stays silent.
 */
using System;
using System.Management;

namespace MIVEVOHelpLib
{
    public class UsbNotificationHelp
    {
        private readonly Action _callback;
        private ManagementEventWatcher _watcher;

        public UsbNotificationHelp(Action callback)
        {
            _callback = callback;
            try
            {
                Watch();
            }
            catch (Exception)
            {
                _watcher = null;
            }
        }

        /// <summary>
        /// Kept apart from the constructor so that a runtime without System.Management fails inside
        /// its try.
        /// </summary>
        private void Watch()
        {
            //EventType 2: 设备插入, 3: 设备拔出
            _watcher = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 2 OR EventType = 3"));
            _watcher.EventArrived += (sender, e) => _callback();
            _watcher.Start();
        }
    }
}
