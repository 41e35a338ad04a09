namespace Omron.Evtarel.Modules.SmartMotion.Communicate {
    /// <summary>
    /// Manages the unit info class.
    /// </summary>
    public class UnitInfo {
        /// <summary>Item No.</summary>
        internal int itemNo;
        /// <summary>Item kind</summary>
        internal ItemKinds itemKind;
        /// <summary>Processing item info</summary>
        internal ProcItem procItem;
    }
}
