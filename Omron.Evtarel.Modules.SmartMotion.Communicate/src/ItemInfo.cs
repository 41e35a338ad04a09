namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// item over class
    /// </summary>
    public class ItemInfo
    {
        /// <summary>
        /// Gets or sets Item Name
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Title
        /// </summary>
        public string Title
        {
            get;
            set;
        }
    }
}
