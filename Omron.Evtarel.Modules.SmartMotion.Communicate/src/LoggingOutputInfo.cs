namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// item over class
    /// </summary>
    public class LoggingOutputInfo
    {
        /// <summary>
        /// Gets or sets Output n umber
        /// </summary>
        public int OutputNum
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Unit Out Switch
        /// </summary>
        public int UnitOutSwitch
        {
            get;
            set;
        }

        /// <summary>
        /// Output switch settings
        /// </summary>
        public byte[] OutSwitch = new byte[68];
    }
}
