using System;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    #region ChangeSceneDelegate delegate

    /// <summary>Delegate for a function called when the scene for executing measurement is changed. </summary>
    /// <param name="sceneNo"><para>This value is 0 for Communication condition setting.</para>
    /// <para>Please set to Scene No.</para></param>
    /// <param name="sender">Instance of VisionComm for sensor communication</param>
    public delegate void ChangeSceneDelegate(VisionComm sender, int sceneNo);

    #endregion

    #region ChangeUnitDelegate delegate

    /// <summary>Delegate for a function called when the measurement unit to be browsed has been changed.</summary>
    /// <param name="sender">Instance of VisionComm for sensor communication</param>
    // JA: FQ2はユニット番号を起動時に内部保持します。
    public delegate void ChangeUnitDelegate(VisionComm sender);

    #endregion

    #region LoggingDataDelegate delegate

    /// <summary>Delegate for a function called when measurement logging data have been updated in the sensor</summary>
    /// <param name="sender">Instance of VisionComm for sensor communication</param>
    /// <param name="logData"> Unrestored logging data to be saved in a suitable byte sequence.</param>
    public delegate void LoggingDataDelegate(VisionComm sender, byte[] logData);

    #endregion

    #region LoggingImageDelegate delegate

    /// <summary>Delegate for a function called when measurement logging image have been updated in the sensor</summary>
    /// <param name="sender">Instance of VisionComm for sensor communication</param>
    /// <param name="logImage">Unrestored logging image to be saved in a suitable byte sequence.</param>
    public delegate void LoggingImageDelegate(VisionComm sender, byte[] logImage);

    #endregion

    #region DispDataDelegate delegate

    /// <summary>Delegate for a function called when a new data for display has been captured by VisionComm (for the display monitor) </summary>
    /// <param name="sender">Instance of VisionComm for sensor communication</param>
    /// <param name="dispData">Unrestored logging image to be saved in a suitable byte sequence (including header)</param>
    /// <param name="size">Size of data (including header)</param>
    public delegate void DispDataDelegate(VisionComm sender, byte[] dispData, int size);

    #endregion

    #region DisConnectDelegate delegate

    /// <summary>
    /// <para>Called when the connection with sensor (after "Connect") is cut off by reasons, such as the power failure of the sensor side or the cost-out of the cable.</para>
    /// </summary>
    /// <param name="sender">Instance of VisionComm for sensor communication</param>
    public delegate void DisConnectDelegate(VisionComm sender);

    #endregion

    #region Asynchronous reception delegate

    /// <summary>
    /// <para>Delegate for asynchronous reception</para>
    /// </summary>
    /// <param name="sender">Instance of VisionComm for sensor communication</param>
    /// <param name="data">Data storage region (memory allocation is done by the caller). 256K byte region is enough.</param>
    /// <remarks>
    /// <para>Do not perform continuous reception again within this delegate function.</para>
    /// <para>Waits until this delegate function is completed (return)</para>
    /// <para>and makes "NetCommGetOptionalData" request to the sensor again.</para>
    /// <para>Receiving is likely buffered type, however, because of resource protection, therefore it is not done.</para>
    /// </remarks>
    public delegate void DelegateOptionalDataRecievedOnAsk(VisionComm sender, byte[] data);

    /// <summary>
    /// This has the same shape as DispDataDelegate, with size passed alongside the array. Code
    /// handling the data should rely on size and not assume the array length equals it.
    /// </summary>
    internal delegate void DelegateGetDispDataOnAsk(VisionComm sender, byte[] data, int size);

    /// <summary>
    /// This has the same signature as LoggingImageDelegate but is internal, so outside callers
    /// cannot supply or invoke it directly.
    /// </summary>
    internal delegate void DelegateGetLoggingImageOnAsk(VisionComm sender, byte[] data);

    /// <summary>
    /// This mirrors LoggingDataDelegate with internal visibility. The byte array is passed through
    /// without a separate length.
    /// </summary>
    internal delegate void DelegateGetLoggingDataOnAsk(VisionComm sender, byte[] data);

    #endregion
}
