namespace MscCommon.Properties
{
    /// <summary>
    /// Settings of the socket layer: where sensor search and IP setting send their UDP commands.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so reads from several threads are serialized, and every
        /// caller shares this one instance.
        /// </summary>
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        public string UdpTargetAddress
        {
            get { return (string)this["UdpTargetAddress"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12345")]
        public int UdpPort
        {
            get { return (int)this["UdpPort"]; }
        }
    }
}
