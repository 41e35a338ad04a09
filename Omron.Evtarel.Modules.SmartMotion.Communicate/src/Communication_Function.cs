using System;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    #region General Enum

    /// <summary>
    /// 切替状態
    /// </summary>
    public enum CalcCondtions
    {
        /// <summary>合否：全合否</summary>
        CondOk,
        /// <summary>合否：否含む</summary>
        CondNG,
        /// <summary>合否：無効</summary>
        CondMax,
    }
    #endregion

    #region General Delegate

    /// <summary>
    /// 	運転モード切替時実行delegate
    /// </summary>
    public delegate void ChangeRunModeDelegate(VisionComm sender, int runMode);
    #endregion
}
