namespace Omron.Evtarel.Modules.SmartMotion.Communicate.Properties
{
    /// <summary>
    /// Times of the communication library, in milliseconds.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// The Synchronized wrapper makes access through Default thread-safe, and every caller
        /// shares this one instance.
        /// </summary>
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Application-scoped settings have no setter. Each value is read from the application
        /// configuration, and the default in the attribute beside it is used when the configuration
        /// has none.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public int SensorCommRecvTimeout
        {
            get { return (int)this["SensorCommRecvTimeout"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int RecvLoopDelayTime
        {
            get { return (int)this["RecvLoopDelayTime"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int SearchSensorWaitTime
        {
            get { return (int)this["SearchSensorWaitTime"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3000")]
        public int SetIPAddressWaitTime
        {
            get { return (int)this["SetIPAddressWaitTime"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60000")]
        public int UpdateSensorTimeout
        {
            get { return (int)this["UpdateSensorTimeout"]; }
        }
    }
}
