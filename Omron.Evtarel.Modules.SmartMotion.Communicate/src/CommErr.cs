namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// <para>Token identifier enumeration.</para>
    /// <para>XML tags will be ignored after closing tag.</para>
    /// <para>Line breaks cannot be used.</para>
    /// <para>&lt; &gt; &amp; ' " characters will be replaced as &amp;lt; &amp;gt; &amp;amp; &amp;apos;  &amp;quot;.</para>
    /// <para>They are indispensable for internal processing, therefore, do not delete.</para>
    /// </summary>
    public static class CommErr
    {
        // System common error
        /// <summary>Normal</summary>
        public const int Normal = 0;

        /// <summary>There is no data to copy.</summary>
        public const int ErrScnNumItemCopy = 0x01030602;
        /// <summary>Measurement unit registration exceeds the maximum number.</summary>
        public const int ErrScnMemItemAdd = 0x01030701;
        /// <summary>No contents of the data for copy.</summary>
        public const int ErrScnMemItemCopy = 0x01030702;
        /// <summary>Measurement unit deletion not possible.</summary>
        public const int ErrScnParamItemDelete = 0x01030703;
        /// <summary>Invalid scene number is indicated.</summary>
        public const int ErrScnInvalidData = 0x01030800;
        /// <summary>The subject is too bright (white balance).</summary>
        public const int ErrCameraWBTooBrite = 0x01040300;
        /// <summary>Too few targets (measured object) (white balance).</summary>
        public const int ErrCameraWBTooDark = 0x01040301;
        /// <summary>Fail to acquire measurement step (white balance).</summary>
        public const int ErrCameraMeasNoStep = 0x01040302;
        /// <summary>Fail to accept the image input.</summary>
        public const int ErrCameraImageInput = 0x01040800;
        /// <summary>Not registered (STD pos. figure(s) not registered in edge position measurement).</summary>
        public const int ErrUnitTeachLowContrast = 0x01050300;
        /// <summary>No color set (color 1 - 5) in the extracted color measurement.</summary>
        public const int ErrUnitTeachNoSetColor = 0x01050301;
        /// <summary>In edge position measurement, the number of edge center point that satisfies a condition is 0.</summary>
        public const int ErrUnitTeachNoEdgePoint = 0x01050302;
        /// <summary>Measured object area under the threshold in the search window under the binary threshold setting.</summary>
        public const int ErrUnitTeachTooSmallArea = 0x01050308;
        /// <summary>Measured object is over the threshold in the search window under the binary threshold setting.</summary>
        public const int ErrUnitTeachTooBigArea = 0x01050309;
        /// <summary>Cannot register everything other than STD pos. region in the STD pos. measurement.</summary>
        public const int ErrUnitModelStdPos = 0x01050402;
        /// <summary>Figure is too large (spot/figure measurement: STD pos. model).</summary>
        public const int ErrUnitFigModelSizeOver = 0x01050501;
        /// <summary>Cannot be registered if figures other than STD pos. model figure are registered (spot/figure measurement: STD pos. model).</summary>
        public const int ErrUnitFigNotModelOnly = 0x01050502;
        /// <summary>Arc can be registered up to one as STD pos. model figure.</summary>
        public const int ErrUnitFigModelArc = 0x01050503;
        /// <summary>Line segment can be registered up to two as STD pos. model figures.</summary>
        public const int ErrUnitFigModelLine = 0x01050504;
        /// <summary>Polygon line segment can be registered up to two as STD pos. model figures.</summary>
        public const int ErrUnitFigModelPolygon = 0x01050505;
        /// <summary>Figure is too large (spot/figure measurement: STD pos. position model).</summary>
        public const int ErrUnitFigAreaSize = 0x01050507;
        /// <summary>Cannot register figures if figures other than STD pos. position model figure are registered (spot/figure measurement: STD pos. position model).</summary>
        public const int ErrUnitFigNotAreaOnly = 0x01050508;
        /// <summary>Arc can be registered up to one as STD pos. position model figure.</summary>
        public const int ErrUnitFigAreaArc = 0x01050509;
        /// <summary>Line segment can be registered up to two as STD pos. position model figures.</summary>
        public const int ErrUnitFigAreaLine = 0x0105050A;
        /// <summary>Polygon line segment can be registered up to two as STD pos. position model figures.</summary>
        public const int ErrUnitFigAreaPolygon = 0x0105050B;
        /// <summary>Area is too small (spot measurement: STD pos. position model).</summary>
        public const int ErrUnitFigTooSmall = 0x0105050C;
        /// <summary>Area is too big (spot measurement: STD pos. position model).</summary>
        public const int ErrUnitFigTooBig = 0x0105050D;
        /// <summary>There is no set value.</summary>
        public const int ErrUnitFigNoSetFig = 0x01050510;
        /// <summary>Figure deletion not possible.</summary>
        public const int ErrUnitFigDelete = 0x01050600;
        /// <summary>Figure registration not possible.</summary>
        public const int ErrUnitFigAdd = 0x01050601;
        /// <summary>The set values of input data for STD pos. compensation are out of range or invalid.</summary>
        public const int ErrUnitCalcInvalidForm = 0x01050608;
        /// <summary>Fail to copy the inspection unit calculations.</summary>
        public const int ErrUnitCalcCopy = 0x01050609;
        /// <summary>Fail to copy the inspection unit normal data.</summary>
        public const int ErrUnitNormalDataCopy = 0x0105060A;
        /// <summary>Fail to save the inspection unit figure data</summary>
        public const int ErrUnitSetFigure = 0x01050706;
        /// <summary>Fail to copy figure data</summary>
        public const int ErrUnitFigCopy = 0x01050707;
        /// <summary>Fail to create a measurement list during measurement.</summary>
        public const int ErrMeasMemMeas = 0x01060708;
        /// <summary>Fail to created the model dictionary as the measurement option list is insufficient in the measurement option list overwriting during continuous measurement.</summary>
        public const int ErrMeasMemModelWarn = 0x01060710;
        /// <summary>There are no log data.</summary>
        public const int ErrMeasImageNoLogImage = 0x01060800;
        /// <summary>Fail to create a threshold (invalid tool image).</summary>
        public const int ErrAutoSetInvalidImage = 0x01070300;
        /// <summary>Fail to create a threshold (no extraction result).</summary>
        public const int ErrAutoSetThreshold = 0x01070301;
        /// <summary>Scene name is too long.</summary>
        public const int ErrSysParamOverItemName = 0x01080600;
        /// <summary>Scene name is too long.</summary>
        public const int ErrSysParamOverScnName = 0x01080601;
        /// <summary>Password does not match.</summary>
        public const int ErrSysParamSetPassword = 0x01080604;
        /// <summary>There are no logging data.</summary>
        public const int ErrSysParamNoLogData = 0x01080608;
        /// <summary>Fail to change settings.</summary>
        public const int ErrSysParamSetting = 0x01080610;
        /// <summary>Fail to save the settings.</summary>
        public const int ErrSysMemSetting = 0x01080700;
        /// <summary>Fail to copy scene(s).</summary>
        public const int ErrSysParamScnCopy = 0x01080701;
        /// <summary>Sensor daily check has failed.</summary>
        public const int ErrSysCommonSetting = 0x01080800;
        /// <summary>Latest version cannot be checked.</summary>
        public const int ErrSysLatestVersion = 0x01080802;
        // PIO commands
        /// <summary>Failed to output a signal from the parallel IO board.</summary>
        public const int ErrPioHardPin = 0x11020900;
        // EtherCAT commands
        /// <summary>Data output refresh is in progress.</summary>
        public const int ErrEcatDataOut = 0x11090800;
        /// <summary>Data output buffer is full.</summary>
        public const int ErrEcatDataOutBufOver = 0x11090801;
        /// <summary>EtherCAT communication has been interrupted.</summary>
        public const int ErrEcatDataOutComStatus = 0x11090802;
        /// <summary>The output image page number is different from that of the scene data.</summary>
        public const int ErrEcatDataOutPageNoMatch = 0x11090803;
        /// <summary>EtherCAT communication is executing.</summary>
        public const int ErrEcatCom = 0x11090100;
        /// <summary>Response timed out for EtherCAT data communication command.</summary>
        public const int ErrEcatComTimeout = 0x11090101;
        /// <summary>EtherCAT data communication has been stopped.</summary>
        public const int ErrEcatComNotPossible = 0x11090102;
        // Communication commands
        /// <summary>Communication command error. The sensor command to be used is missing.</summary>
        public const int ErrmComError = 0x02110100;
        /// <summary>Communication command timed out (Connect/Disconnect/GetIPAddress are failures).</summary>
        public const int ErrmComTimeOut = 0x02110101;
        /// <summary>The number of connections exceeds the maximum and communication is not possible (DetectNewSensor/Connect failed).</summary>
        public const int ErrmComConnectFull = 0x02110102;
        /// <summary>Connecting to current sensor (connect to the current sensor if PC has been connected with a mated sensor during "DetectNewSensor".
        /// the application can continue communication as normal, therefore, this is not an exception process).</summary>
        public const int ErrmComCurrentConnect = 0x02110103;
        /// <summary>Connect() failed. Disconnect failed if confirmed data acquisition was not successful after established connection.</summary>
        public const int ErrmComConnect = 0x02110104;
        /// <summary>Connect() failed.</summary>
        public const int ErrmComDisconnect = 0x02110105;
        /// <summary>GetIPAddress failed once. Executed continuously three times until it was returned normally.</summary>
        public const int ErrmComGetIPAddress = 0x02110106;
        /// <summary>Fail to create sensor IP list.</summary>
        public const int ErrmComCreateIPAddress = 0x02110107;
        /// <summary>Detected a new sensor.</summary>
        public const int ErrmComDetectNewSensor = 0x02110108;
        /// <summary>The battery may be out or the LAN cable may be disconnected.</summary>
        public const int ErrmComCable = 0x02110109;
        /// <summary>The IP Addresses for sensor and PC are the same.</summary>
        public const int ErrmComDuplicateTfIp = 0x02110110;
        /// <summary>IP Address has already been used by other equipment.</summary>
        public const int ErrmComDuplicateSensorIp = 0x02110111;
        /// <summary>Invalid IP Address is indicated.</summary>
        public const int ErrmComInvalidIp = 0x02110112;
        /// <summary>Mismatch between sensor's IP Address and subnet mask.</summary>
        public const int ErrmComMismatchSubnetMask = 0x02110113;
        /// <summary>Invalid subnet mask is indicated.</summary>
        public const int ErrmComInvalidSubnetMask = 0x02110114;
        /// <summary>Neither IP Address, subnet mask, nor gateway is the same.</summary>
        public const int ErrmComInvalidGateway = 0x02110115;
        /// <summary>TCP/IP Port number is incorrect</summary>
        public const int ErrmComParamPortNo = 0x02110116;
        // Internal batteryerror
        /// <summary>Battery consumption becomes high.</summary>
        public const int ErrmBtrHardLowBattery = 0x02120901;
        // File access error
        /// <summary>Fail to load a file.</summary>
        public const int ErrmDataLoadFile = 0x02130801;
        // SD card error
        /// <summary>SD card not inserted, or memory card not in SD slot.</summary>
        public const int ErrmSDHardNotInsert = 0x02130900;
        /// <summary>Sensor is unable to recognize the SD card.</summary>
        public const int ErrmSDHardConnect = 0x02130901;
        /// <summary>SD card does not have capacity.</summary>
        public const int ErrmSDHardCapatity = 0x02130902;
        /// <summary>Write-protect tab is put to "LOCK".</summary>
        public const int ErrmSDHardProtected = 0x02130903;
        /// <summary>SD card is not inserted or a memory card is not set in the SD slot during measurement logging.</summary>
        public const int ErrmSDHardNotInsertLogging = 0x02130904;
        // Management write/load error
        /// <summary>File name is not allowed. Control code, double-byte character, space (single-byte character), pathwork mark, punctuation, asterisk and wild card (*),
        /// ";" etc. are invalid. The same name as that of the file that already exists in the internal memory or on the SD card (character is not case-sensitive) is invalid.
        /// The file name that starts with "fq2_" is invalid within the file in frame format.</summary>
        public const int ErrmFileParamInvalidFileName = 0x02140604;
        /// <summary>The file upper limit is exceeded (32 files max.).
        /// The number of file names item set in the meter measurement direction setting of the spot/figure measurement XYθ correction
        /// exceeds 32 (caused by SD card protection tab).</summary>
        public const int ErrmFileParamOverName = 0x02140605;
        /// <summary>There is a file with the same name in the internal memory or on the SD card (in the POP-UP dialog, only the file name set in the meter measurement direction setting exceeds 32).</summary>
        public const int ErrmFileParamSameFileName = 0x02140606;
        /// <summary>There is no destination specified to save or the file name overwritten.</summary>
        public const int ErrmFileParamLoadPath = 0x02140607;
        /// <summary>Fail to load a file from the SD card.</summary>
        public const int ErrmFileParamExistFile = 0x02140610;
        /// <summary>File name overwritten but the corresponding file(s) is not found.</summary>
        public const int ErrmFileParamNoUpdateFile = 0x02140620;
        // HMI error
        /// <summary>Sensor monitor communication failed.</summary>
        public const int ErrmHmiSensorMonitor = 0x02150200;
        /// <summary>Zoom has reached its maximum.</summary>
        public const int ErrmHmiZoomMaximum = 0x02150600;
        /// <summary>Zoom has reached its minimum.</summary>
        public const int ErrmHmiZoomMinimum = 0x02150601;
        /// <summary>Camera calibration screen close failed.</summary>
        public const int ErrmHmiCalibrateTp = 0x02150602;
        /// <summary>Long-form calculation silhouette image input failed.</summary>
        public const int ErrmHmiCalcLongForm = 0x02150604;
        // System error
        /// <summary>Sensor IP Address is out of range.</summary>
        public const int ErrmSysParamSensorIPAdd = 0x02160104;
        /// <summary>Sensor IP Address is duplicated.</summary>
        public const int ErrmSysParamSensorIPAddOverlap = 0x02160105;
        /// <summary>Mismatch between sensor IP Address, subnet mask and PC.</summary>
        public const int ErrmSysParamSensorSubnetMask = 0x02160106;
        /// <summary>Fail to change the setting by this device that has an invalid login password.</summary>
        public const int ErrmSysParamSetPassword = 0x02160601;
        /// <summary>Password does not match with the password for changing. A letter besides 16-letters is not available for the character string length.</summary>
        public const int ErrmSysParamChangePassword = 0x02160602;
        /// <summary>System setting device IP Address is out of range.</summary>
        public const int ErrmSysParamToolIPAdd = 0x02160607;
        /// <summary>System setting device IP Address is duplicated.</summary>
        public const int ErrmSysParamToolIPAddOverlap = 0x02160608;
        /// <summary>Mismatch between system setting device IP Address, subnet mask and sensor number.</summary>
        public const int ErrmSysParamToolfSubnetMask = 0x02160609;
        /// <summary>Invalid date is indicated.</summary>
        public const int ErrmSysParamToolDate = 0x02160610;
        /// <summary>Invalid time is indicated.</summary>
        public const int ErrmSysParamToolTime = 0x02160613;
        /// <summary>Fail to save the scene or system data.</summary>
        public const int ErrmSysMemSave = 0x02160700;
        /// <summary>Log image directory is created.</summary>
        public const int ErrmSysMemLogImage = 0x02160702;
        /// <summary>Logging data directory is created.</summary>
        public const int ErrmSysMemLogData = 0x02160703;
        /// <summary>Fail to capture.</summary>
        public const int ErrmSysMemCapture = 0x02160704;
        /// <summary>Failed to exclusively launch the multiple applications.</summary>
        public const int ErrmSysApplication = 0x12160802;
        /// <summary>Found the new sensor series (only when detecting the previous series (Ethernet only)).</summary>
        public const int ErrmSysOldSensor = 0x02160810;
        /// <summary>Start-up error.</summary>
        public const int ErrmSysStratup = 0x12160901;
        /// <summary>System error. Occurs when an unexpected situation arise such as stack overflow (memory), heap overflow (memory), and hard fault (hardware).</summary>
        public const int ErrmSysSystem = 0x12160902;
    }
}
