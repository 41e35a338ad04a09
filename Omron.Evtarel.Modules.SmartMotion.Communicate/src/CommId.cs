/*
 * Holds a fixed table of integer command identifiers, one per field, all written as hexadecimal
 * literals. The values fall into blocks by their high digits, such as 0x10xx, 0x13xx, 0x30xx and
 * 0x70xx, and names sharing a prefix mostly sit in one block. No methods are declared, so a caller
 * makes an instance and reads the field it needs. Each field's value is given explicitly, so the
 * order of declaration has no effect on any value. The trailing comments beside the values are
 * identifier-style labels kept next to each field.
 */
namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
  	/// <summary>
    /// 通信ID定義
    /// </summary>
	internal class CommId
	{
		/// <summary>
		/// Every field is an internal readonly instance field, not a const. A value can only be
		/// read through a CommId instance, and it is set by the field initializer when that
		/// instance is built. Because a readonly field is not a compile-time constant, it cannot be
		/// used as a switch case label or an attribute argument. Code that maps a received value
		/// back to a command has to compare with if/else or build a lookup from these fields.
		/// </summary>
		internal readonly int CmdMeasSingle = 0x1000; //SGT_MEAST_SINGLE
		internal readonly int CmdMeasAgain = 0x1001; //SGT_MEAST_AGAIN
		internal readonly int CmdStartMeasContinuous = 0x1002; //SGT_MEAST_START
		internal readonly int CmdStopMeasContinous = 0x1003; //SGT_MEAST_STOP
		internal readonly int CcmdMeasLevelTrigger = 0x1004; //SGT_MEAST_LEVEL
		/// <summary>
		/// 0x1005 has no field here, so the 0x1000 measurement block runs 0x1000 to 0x1004 and then
		/// goes on at 0x1006 and 0x1007.
		/// </summary>
		internal readonly int CmdMeasAgainLogImage = 0x1006; //SGT_MEAST_LOGIMAGE
		internal readonly int CmdMeasAgainMscImage = 0x1007;//SGT_MEAST_MSCIMAGE
		/// <summary>
		/// From here to 0x101D the values are contiguous. Starting at CmdGetDataOut, each Get sits
		/// on an even value with its Set one above it. For example, CmdGetControlMode is 0x1016 and
		/// CmdSetControlMode is 0x1017.
		/// </summary>
		internal readonly int CmdUpdateImage = 0x1010; //SGT_UPDATE_IMAGE
		internal readonly int CmdEnableTrig = 0x1011; // '/* SGT_ENABLETRIG */
		internal readonly int CmdDisableTrig = 0x1012; //SGT_DISABLETRIG
		internal readonly int CmdGetTrigState = 0x1013; // '/* SGT_GETSTATE */
		internal readonly int CmdGetDataOut = 0x1014; //SGT_GET_DOUT
		internal readonly int CmdSetDataOut = 0x1015; // '/* SGT_SET_DOUT */
		internal readonly int CmdGetControlMode = 0x1016; //SGT_GETCTRLMODE
		internal readonly int CmdSetControlMode = 0x1017; //SGT_SETCTRLMODE
		internal readonly int CmdGetImageMode = 0x1018; //SGT_GETIMAGEMODE
		internal readonly int CmdSetImageMode = 0x1019; //SGT_SETIMAGEMODE

		/// <summary>
		/// CmdGetMode (0x101D) is a different value from CmdGetColorMode (0x4002), even though
		/// their trailing comments carry the same label. Choose by field name and value, not by the
		/// comment.
		/// </summary>
		internal readonly int CmdSwitchAdjustMode = 0x101A; //SGT_SWITCH_ADJUST
		internal readonly int CmdSwitchRunMode = 0x101B; //SGT_SWITCH_RUN
		internal readonly int CmdSwitchIOMonitor = 0x101C; //SGT_SWITCH_IOMONITOR
		internal readonly int CmdGetMode = 0x101D; //SGT_GETMODE

		internal readonly int CmdSetCompress = 0x1020; // SGT_SETCOMPRESS

		/// <summary>
		/// The display-area pairs keep Set equal to Get plus one: image 0x1021 to 0x1022, profile
		/// 0x1030 to 0x1031. The same holds for the adjust-mode pairs 0x1040/0x1041 and
		/// 0x1042/0x1043.
		/// </summary>
		internal readonly int CmdGetImageDispArea = 0x1021; //SGT_GET_IMG_DISP_RECT
		internal readonly int CmdSetImageDispArea = 0x1022; //SGT_SET_IMG_DISP_RECT

		internal readonly int CmdGetProfDispArea = 0x1030; //SGT_GET_PRF_DISP_RECT
		internal readonly int CmdSetProfDispArea = 0x1031; // SGT_SET_PRF_DISP_RECT

		internal readonly int CmdGetAdjMeasMode = 0x1040; //SGT_GET_ADJMEAS_MODE
		internal readonly int CmdSetAdjMeasMode = 0x1041;   //SGT_SET_ADJMEAS_MODE
		internal readonly int CmdGetAdjDispMode = 0x1042;   //SGT_GET_ADJDISP_MODE
		internal readonly int CmdSetAdjDispMode = 0x1043;   //SGT_SET_ADJDISP_MODE

		/// <summary>
		/// The continuous-trigger stop and restart pair take 0x1050 and 0x1051. This is a different
		/// block from CmdStopMeasContinous, which is 0x1003.
		/// </summary>
		internal readonly int CmdStopContTriger = 0x1050;	//SGT_STOP_CONT_TRIG
		internal readonly int CmdRestartContTriger = 0x1051;//SGT_RESTART_CONT_TRIG

		/// <summary>
		/// Scene, scene-group and control-scene-group each use a 0x10 step: get at 0x11n0 and
		/// switch at 0x11n1, with n being 0, 1 and 2 in turn. For example, CmdGetScnGrpNo is 0x1110
		/// and CmdSwitchScnGrp is 0x1111.
		/// </summary>
		internal readonly int CmdGetScnNo = 0x1100;         //SGT_GET_SCN_NO
		internal readonly int CmdSwitchScn = 0x1101;        //SGT_SWITCH_SCN_NO

		internal readonly int CmdGetScnGrpNo = 0x1110;      //SGT_GET_SCN_GRP_NO
		internal readonly int CmdSwitchScnGrp = 0x1111;     //SGT_SWITCH_SCN_GRP_NO

		internal readonly int CmdGetCtrlScnGrpNo = 0x1120;  //SGT_GET_CTRL_SCN_GRP_NO
		internal readonly int CmdSwicthCtrlScnGrp = 0x1121; //SGT_SW_CTRL_SCN_GRP_NO

		internal readonly int CmdSetDispConfig = 0x1150; //SGT_SET_DISPCONFIG

		/// <summary>
		/// Both Get variants come first here, so Set is not Get plus one. CmdGetExtRefData is
		/// 0x1200 and CmdSetExtRefData is 0x1202. The second variants pair up as 0x1201 and 0x1203.
		/// </summary>
		internal readonly int CmdGetExtRefData = 0x1200; //SGT_GET_EXTREFDATA
		internal readonly int CmdGetExtRefData2 = 0x1201;//SBT_GET_EXTREFDATAEX

		internal readonly int CmdSetExtRefData = 0x1202; //SGT_SET_EXTREFDATA
		internal readonly int CmdSetExtRefData2 = 0x1203; //SGT_SET_EXTREFDATAEX

		/// <summary>
		/// The figure get/set pair takes 0x1210/0x1211. The three parameter commands after it,
		/// 0x1212 to 0x1214, are Set only and have no Get counterpart in this class.
		/// </summary>
		internal readonly int CmdGetFigure = 0x1210; //SGT_GET_FIGDATA
		internal readonly int CmdSetFigure = 0x1211; // SGT_SET_FIGDATA

		internal readonly int CmdSetMeasFigParam = 0x1212; //SGT_SET_MEAS_FIG_PRM
		internal readonly int CmdSetPreFigParam = 0x1213; //SGT_SET_PRE_FIG_PRM
		internal readonly int CmdSetCustomDicFigParam = 0x1214; //SGT_SET_C_DIC_FIG_PRM

		/// <summary>
		/// Camera, position, measure and output each get a get/set pair on even/odd values from
		/// 0x1250 to 0x1257. For example, CmdGetOutData is 0x1256 and CmdSetOutData is 0x1257.
		/// </summary>
		internal readonly int CmdGetCamData = 0x1250; //SGT_GET_CAMBLOCK
		internal readonly int CmdSetCamData = 0x1251; //SGT_SET_CAMBLOCK
		internal readonly int CmdGetPosData = 0x1252;//SGT_GET_POSITION
		internal readonly int CmdSetPosData = 0x1253;//SGT_SET_POSITION
		internal readonly int CmdGetMeasData = 0x1254; //SGT_GET_MEASURE
		internal readonly int CmdSetMeasData = 0x1255; //SGT_SET_MEASURE
		internal readonly int CmdGetOutData = 0x1256; //SGT_GET_OUTPUT
		internal readonly int CmdSetOutData = 0x1257; //SGT_SET_OUTPUT
		/// <summary>
		/// The Async fields are Set-only. The system and MSC entries in this run have no Get/Set
		/// neighbours in the 0x125x block. The plain system setter is CmdSetSysData, at 0x3201.
		/// </summary>
		internal readonly int CmdSetCamAsync = 0x1258; //SGT_SET_CAMBLOCK_EX
		internal readonly int CmdSetPosAsync = 0x1259 ;//SGT_SET_POSITION_EX
		internal readonly int CmdSetMeasAsync = 0x1260; //SGT_SET_MEASURE_EX
		internal readonly int CmdSetOutAsync = 0x1261; //SGT_SET_OUTPUT_EX
		internal readonly int CmdSetSysAsync = 0x1262; //SGT_SET_SYSTEM_EX
		internal readonly int CmdSetMscAsync = 0x1263; // SGT_SET_INTERPOLATE_EX
		/// <summary>
		/// The NSTd fields pair Get on an even value with Set one above it, from 0x1264 to 0x1269:
		/// measure, then output, then position.
		/// </summary>
		internal readonly int CmdGetMeasNSTd = 0x1264; //SGT_GET_MEASNSTD
		internal readonly int CmdSetMeasNSTd = 0x1265; //SGT_SET_MEASNSTD
		internal readonly int CmdGetOutNSTd = 0x1266; // SGT_GET_OUTNSTD
		internal readonly int CmdSetOutNSTd = 0x1267; //SGT_SET_OUTNSTD
		internal readonly int CmdGetPosNSTd = 0x1268; //SGT_GET_POSNSTD
		internal readonly int CmdSetPosNSTd = 0x1269; //SGT_SET_POSNSTD

		/// <summary>
		/// Each Ask figure field equals its base value OR 0x6000. The base values in 0x12xx have
		/// bits 13 and 14 clear, so the OR adds 0x6000 exactly. For example, 0x1270 | 0x6000 gives
		/// 0x7270. The results land in the same 0x7xxx range as the connection and Ask fields
		/// further down.
		/// </summary>
		internal readonly int CmdGetCamFig = 0x1270; //SGT_GET_CAMBLOCK_FIG
		internal readonly int CmdAskGetCamFig = 0x7270; //FC.CmdGetCamFig | 0x6000
		internal readonly int CmdSetCamFig = 0x1271;//SGT_SET_CAMBLOCK_FIG
		internal readonly int CmdAskSetCamFig = 0x7271; //FC.CmdSetCamFig | 0x6000

		/// <summary>
		/// The same rule applies to position: 0x1272 | 0x6000 = 0x7272 for Get, and 0x1273 | 0x6000
		/// = 0x7273 for Set.
		/// </summary>
		internal readonly int CmdGetPosFig = 0x1272; //SGT_GET_POSITION_FIG
		internal readonly int CmdAskGetPosFig = 0x7272; //FC.CmdGetPosFig | 0x6000
		internal readonly int CmdSetPosFig = 0x1273; //SGT_SET_POSITION_FIG
		internal readonly int CmdAskSetPosFig = 0x7273; //FC.CmdSetPosFig | 0x6000

		internal readonly int CmdGetMeasFig = 0x1274; //SGT_GET_MEASURE_FIG
		internal readonly int CmdAskGetMeasFig = 0x7274; //FC.CmdGetMeasFig | 0x6000
		internal readonly int CmdSetMeasFig = 0x1275; //SGT_SET_MEASURE_FIG
		internal readonly int CmdAskSetMeasFig = 0x7275; //FC.CmdSetMeasFig | 0x6000

		/// <summary>
		/// For the output figure pair, 0x1276 | 0x6000 gives 0x7276 and 0x1277 | 0x6000 gives
		/// 0x7277.
		/// </summary>
		internal readonly int CmdGetOutFig = 0x1276; //SGT_GET_OUTPUT_FIG
		internal readonly int CmdAskGetOutFig = 0x7276; //FC.CmdGetOutFig | 0x6000
		internal readonly int CmdSetOutFig = 0x1277; //SGT_SET_OUTPUT_FIG
		internal readonly int CmdAskSetOutFig = 0x7277; //FC.CmdSetOutFig | 0x6000

		/// <summary>
		/// CmdGetMeasData2 (0x1278) is a separate value from both CmdGetMeasData (0x1254) and
		/// CmdGetMeasureData (0x2000). The names are close, so check the value before reusing one
		/// of them.
		/// </summary>
		internal readonly int CmdGetMeasData2 = 0x1278; //SGT_GET_MEASURE2
		/// <summary>
		/// The pre-unit fields fill 0x1279 to 0x127F. Get, Set, Async, the NSTd pair and the figure
		/// pair follow the same order used for the camera through output fields above.
		/// </summary>
		internal readonly int CmdGetPreData = 0x1279; //SGT_GET_PRE
		internal readonly int CmdSetPreData = 0x127A; //SGT_SET_PRE
		internal readonly int CmdSetPreAsync = 0x127B; //SGT_SET_PRE_EX
		internal readonly int CmdGetPreNSTd = 0x127C; //SGT_GET_PRE_NSTD
		internal readonly int CmdSetPreNSTd = 0x127D; //SGT_SET_PRE_NSTD
		internal readonly int CmdGetPreFig = 0x127E; //SGT_GET_PRE_FIG
		internal readonly int CmdAskGetPreFig = 0x7278;
		internal readonly int CmdSetPreFig = 0x127F; //SGT_SET_PRE_FIG
		internal readonly int CmdAskSetPreFig = 0x7279;

		/// <summary>
		/// The camera-parameter pair at 0x1280/0x1281 follows the even-Get, odd-Set layout.
		/// </summary>
		internal readonly int CmdGetCamParam = 0x1280; //SGT_GET_CAM_PARAM
		internal readonly int CmdSetCamParam = 0x1281; //SGT_SET_CAM_PARAM

		/// <summary>
		/// Across the whole 0x13xx run, each Upload value is its Dwload value plus one. For
		/// example, CmdDwloadScnData is 0x1310 and CmdUploadScnData is 0x1311. CmdSaveAllData at
		/// 0x1341 stands alone, with no field at 0x1340.
		/// </summary>
		internal readonly int CmdDwloadSgrData = 0x1300; //SGT_DWIOAD_SGR
		internal readonly int CmdUploadSgrData = 0x1301; //SGT_UPLOAD_SGR
		internal readonly int CmdDwloadScnData = 0x1310; //SGT_DWLOAD_SCN
		internal readonly int CmdUploadScnData = 0x1311; // SGT_UPLOAD_SCN
		internal readonly int CmdDwloadSysData = 0x1320; //SGT_DWLOAD_SYS
		internal readonly int CmdUploadSysData = 0x1321; //SGT_UPLOAD_SYS
		internal readonly int CmdDwloadAllData = 0x1330; //SGT_DWLOAD_ALL
		internal readonly int CmdUploadAllData = 0x1331; //SGT_UPLOAD_ALL
		internal readonly int CmdSaveAllData = 0x1341; //SGT_SAVE_ALL
		internal readonly int CmdDwloadCgrData = 0x1350; //SGT_DWLOAD_CGR
		internal readonly int CmdUploadCgrData = 0x1351; //SGT_UPLOAD_CGR
		internal readonly int CmdDwloadDgrData = 0x1352; // SGT_DWLOAD_DGR
		internal readonly int CmdUploadDgrData = 0x1353; //SGT_UPLOAD_DGR
		internal readonly int CmdDwloadCmnData = 0x1360; //SGT_DWLOAD_COMMON
		internal readonly int CmdUploadCmnData = 0x1361; //SGT_UPLOAD_COMMON
		internal readonly int CmdDwloadDicData = 0x1362; //SGT_DWLOAD_DIC
		internal readonly int CmdUploadDicData = 0x1363; //SGT_UPLOAD_DIC
		internal readonly int CmdDwloadMcrData = 0x1370; //SGT_DWLOAD_MCR
		internal readonly int CmdUploadMcrData = 0x1371; //SGT_UPLOAD_MCR
		/// <summary>
		/// Calibration mode commands use 0x1600 to 0x1602. The state queries sit 0x10 higher, at
		/// 0x1610 and 0x1611.
		/// </summary>
		internal readonly int CmdStartCalibMode = 0x1600; //SGT_STARTCALIBMODE
		internal readonly int CmdEndCalibMode = 0x1601; //SGT_ENDCALIBMODE
		internal readonly int CmdSwitchCalibSetup = 0x1602; //SGT_SWITCHCALIBSETUP
		internal readonly int CmdGetStateCalib = 0x1610; //SGT_GET_CALIB_STATE
		internal readonly int CmdGetListStateCalib = 0x1611; //SGT_GET_LIST_CALIB_STATE
		/// <summary>
		/// The dictionary block repeats the calibration layout: start and end at 0x1700/0x1701,
		/// state queries at 0x1710 and up. It adds a third query at 0x1712.
		/// </summary>
		internal readonly int CmdStartDicMode = 0x1700; // SGT_START_DIC_MODE
		internal readonly int CmdEndDicMode = 0x1701; //SGT_END_DIC_MODE
		internal readonly int CmdGetStateDic = 0x1710; //SGT_GET_DIC_STATE
		internal readonly int CmdGetListStateDic = 0x1711; //SGT_GET_LIST_DIC_STATE
		internal readonly int CmdGetListStateDicData = 0x1712; //SGT_GET_LIST_DIC_STATE_DATA
		/// <summary>
		/// These fields are declared after the 0x17xx block but hold 0x14xx values. Nothing depends
		/// on declaration order. Single-port access is at 0x1400, all-port access at 0x1410, clear
		/// at 0x1420, encoder at 0x1430 and offset at 0x1440.
		/// </summary>
		internal readonly int CmdGetPoPort = 0x1400; //SGT_GET_PIOO
		internal readonly int CmdSetPoPort = 0x1401; //SGT_SET_PIOO
		internal readonly int CmdGetPiPort = 0x1402; //SGT_GET_PIOI
		internal readonly int CmdGetPoAll = 0x1410; //SGT_GET_PIOO_ALL
		internal readonly int CmdSetPoAll = 0x1411; //SGT_SET_PIOO_ALL
		internal readonly int CmdGetPiAll = 0x1412; //SGT_GET_PIOI_ALL
		internal readonly int CmdClrPIO = 0x1420; //SGT_CLEAR_PIO
		internal readonly int CmdGetEncPort = 0x1430; // SGT_GET_ENCIN
		internal readonly int CmdGetEncPortAll = 0x1431; //SGT_GET_ENCIN_ALL
		internal readonly int CmdGetPiOffset = 0x1440; //SGT_GET_OFFSET
		internal readonly int CmdSetPiOffset = 0x1441; //SGT_SET_OFFSET

		/// <summary>
		/// In this 0x1450 run, Set comes before Get: CmdSetPIOPort is 0x1450 and CmdGetPIOPort is
		/// 0x1451. That is the reverse of the 0x1400 pair, where Get is 0x1400 and Set is 0x1401.
		/// </summary>
		internal readonly int CmdSetPIOPort = 0x1450; //SGT_SET_PIO
		internal readonly int CmdGetPIOPort = 0x1451; //SGT_GET_PIO
		internal readonly int CmdSetPoAllDO = 0x1452; //SGT_SET_PIO_DO_ALL
		internal readonly int CmdSetPIOAll = 0x1453; //SGT_SET_PIO_ALL
		internal readonly int CmdGetPiAllDI = 0x1454; //SGT_GET_PIO_DI_ALL
		internal readonly int CmdGetPIOAll = 0x1455; //SGT_GET_PIO_ALL

		/// <summary>
		/// 0x1502 has no field, so the clear commands are 0x1500, 0x1501, 0x1504 and 0x1505. Their
		/// read counterparts are in the 0x35xx block. For example, CmdClrErrRecord is 0x1505 and
		/// CmdGetErrRecord is 0x3501.
		/// </summary>
		internal readonly int CmdClrError = 0x1500; //SGT_CLEAR_ERRCODE
		internal readonly int CmdClrMeasureData = 0x1501; //SGT_CLEAR_TOTALRESULT
		internal readonly int CmdInitialize = 0x1503; //SGT_INITIALIZE
		internal readonly int CmdClrMeasureCount = 0x1504; //SGT_CLEAR_TOTalCODE
		internal readonly int CmdClrErrRecord = 0x1505; //SGT_CLEAR_ERRRECORD
		internal readonly int CmdReset = 0x1510; //SGT_RESET
		internal readonly int CmdGetCpuState = 0x1520; //SGT_CHECK_CPU
		internal readonly int CmdGetMemState = 0x1521; //SGT_CHECK_MEMORY
		/// <summary>
		/// Result reads take 0x2000 to 0x2002. Image, profile, histogram and density reads take
		/// 0x2100 to 0x2130 in steps of 0x10.
		/// </summary>
		internal readonly int CmdGetMeasureData = 0x2000; //SGT_GET_MEASUREDATA
		internal readonly int CmdGetJudge = 0x2001; //SGT_GET_JUDGE
		internal readonly int CmdGetTotalJudge = 0x2002; //SGT_GET_TOTALJUDGE
		internal readonly int CmdGetImageData = 0x2100; //SGT_GET_IMAGE
		internal readonly int CmdGetProfData = 0x2110; //SGT_GET_PROFILE
		internal readonly int CmdGetHist = 0x2120; //SGT_GET_HIST
		internal readonly int CmdGetDensity = 0x2130; //SGT_GET_DENSITY
		internal readonly int CmdGetDispData = 0x2200; //SGT_GET_DISPDATA
		/// <summary>
		/// In the log block, each NG variant is its plain variant plus one: image 0x2300 to 0x2301,
		/// profile 0x2302 to 0x2303. Bulk reads start at 0x2310 and clear is at 0x2320.
		/// </summary>
		internal readonly int CmdGetLogImage = 0x2300; //SGT_GET_LOGIMAGE
		internal readonly int CmdGetLogNgImage = 0x2301; //SGT_GET_LOGNGIMAGE
		internal readonly int CmdGetLogProf = 0x2302; //SGT_GET_LOGPROF
		internal readonly int CmdGetLogNgProf = 0x2303; //SGT_GET_LOGNGPROF
		internal readonly int CmdGetAllLogImage = 0x2310; //SGT_GET_ALL_LOGIMAGE
		internal readonly int CmdGetMultiLogImage = 0x2311; //SGT_GET_MULTI_LOGIMAGE
		internal readonly int CmdGetSpecLogImage = 0x2312;//SGT_GET_SPEC_LOGIMAGE
		internal readonly int CmdClrLogImage = 0x2320; //SGT_CLEAR_LOGIMAGE
		internal readonly int CmdGetCameraImage = 0x2330; //SGT_GET_CAMERA_IMAGE
		internal readonly int CmdGetDicImage = 0x2340;  //SGT_GET_DIC_IMAGE
		/// <summary>
		/// Data logging mirrors the 0x23xx layout one block up: control at 0x2400 to 0x2402, reads
		/// from 0x2410, clear at 0x2420.
		/// </summary>
		internal readonly int CmdStartLogging = 0x2400; //SGT_START_LOGGING
		internal readonly int CmdStopLogging = 0x2401; //SGT_STOP_LOGGING
		internal readonly int CmdGetLoggingStatus = 0x2402; //SGT_GET_LOG
		internal readonly int CmdGetLogData = 0x2410;     //SGT_GET_DATALOG
		internal readonly int CmdGetAllLogData = 0x2411;  //SGT_GET_ALL_DATALOG
		internal readonly int CmdGetMultiLogData = 0x2412; //SGT_GET_MULTI_DATALOG
		internal readonly int CmdClrLogData = 0x2420; //SGT_CLEAR_DATALOG
		/// <summary>
		/// Every value from 0x3000 through 0x3021 is taken by a field in this run. A new
		/// unit-editing command placed here would repeat an existing value unless it goes outside
		/// that range.
		/// </summary>
		internal readonly int CmdAddProcUnit = 0x3000; //SGT_ADD_PROCUNIT
		internal readonly int CmdInsertProcUnit = 0x3001; //SGT_INSERT_PROCUNIT
		internal readonly int CmdDeleteProcUnit = 0x3002; //SGT_DELETE_PROCUNIT
		internal readonly int CmdCopyProcUnit = 0x3003; //SGT_COPY_PROCUNIT
		internal readonly int CmdMoveProcUnit = 0x3004; //SGT_MOVE_PROCUNIT
		internal readonly int CmdAddMeasUnit = 0x3005; //SGT_ADD_MEASUNIT
		internal readonly int CmdDeleteMeasUnit = 0x3006; //SGT_DELETE_MEASUNIT
		internal readonly int CmdCopyMeasUnit = 0x3007; //SGT_COPY_MEASUNIT
		internal readonly int CmdGetProcUnitNum = 0x3008; //SGT_GET_PROCUNIT_NUM
		internal readonly int CmdSetTitleProcUnit = 0x3009; //SGT_SET_PROC_TITLE
		internal readonly int CmdGetTitleProcUnit = 0x300A; //SGT_GET_PROC_TITLE
		internal readonly int CmdSetTitleMeasUnit = 0x300B; //SGT_SET_MEAS_TITLE
		internal readonly int CmdGetTitleMeasUnit = 0x300C; //SGT_GET_MEAS_TITLE
		internal readonly int CmdGetIdProcUnit = 0x300D; //SGT_GET_PROCUNIT_ID
		internal readonly int CmdGetIdMeasUnit = 0x300E; //SGT_GET_MEASUNITID
		internal readonly int CmdAddPosUnit = 0x300F; //SGT_ADD_POSUNIT
		internal readonly int CmdDeletePosUnit = 0x3010; //SGT_DELETE_POSUNIT
		internal readonly int CmdGetMeasUnitNum = 0x3011; //SGT_GET_MEASUNIT_NUM
		internal readonly int CmdGetPosUnitNum = 0x3012; //SGT_GET_POSUNIT_NUM
		internal readonly int CmdChgPosUnit = 0x3013; //SGT_CHANGE_POSUNIT
		internal readonly int CmdGetOutUnitNum = 0x3014; //SGT_GET_OUTUNIT_NUM
		internal readonly int CmdAddOutUnit = 0x3015; //SGT_ADD_OUTUNIT
		internal readonly int CmdDeleteOutUnit = 0x3016; //SGT_DELETE_OUTUNIT
		internal readonly int CmdAddPreUnit = 0x3017; //SGT_ADD_PREUNIT
		internal readonly int CmdDeletePreUnit = 0x3018; //SGT_DELETE_PREUNIT
		internal readonly int CmdCopyPreUnit = 0x3019; //SGT_COPY_PREUNIT
		internal readonly int CmdSetTitlePreUnit = 0x301A; //SGT_SET_PRE_TITLE
		internal readonly int CmdGetTitlePreUnit = 0x301B; //SGT_GET_PRE_TITLE
		internal readonly int CmdGetIdPreUnit = 0x301C;
		internal readonly int CmdGetPreUnitNum = 0x301D; //SGT_GET_PREUNIT_NUM
		internal readonly int CmdInsertMeasUnit = 0x301E; //CmdInsertMeasUnit
		internal readonly int CmdInsertPreUnit = 0x301F; //SGT_INSERT_PREUNIT
		internal readonly int CmdGetFormatImage = 0x3020; //SGT_GET_FORMAT_IMAGE
		internal readonly int CmdGetSizeImage = 0x3021; //SGT_GET_SIZE_IMAGE
		/// <summary>
		/// CmdGetMsg takes 0x302F. This leaves 0x3022 to 0x302E unused between the image-size query
		/// and it.
		/// </summary>
		internal readonly int CmdGetMsg = 0x302F; //SGT_GET_MSG
		internal readonly int CmdCopyFigure = 0x3030; //SGT_COPY_FIGURE
		internal readonly int CmdCopyModel = 0x3031; //SGT_COPY_MODEL
		/// <summary>
		/// The list queries group by 0x10: titles at 0x304x, ids at 0x305x, and log switches and
		/// selection counts at 0x306x.
		/// </summary>
		internal readonly int CmdGetListTitleMeasUnit = 0x3040; //SGT_GET_LIST_MEAS_TITLE
		internal readonly int CmdGetListTitlePreUnit = 0x3041; //SGT_GET_LIST_PRE_TITLE
		internal readonly int CmdGetListIdMeasUnit = 0x3050; //SGT_GET_LIST_MEAS_ID
		internal readonly int CmdGetListIdOutUnit = 0x3051; //SGT_GET_LIST_OUT_ID
		internal readonly int CmdGetListIdPreUnit = 0x3052; //SGT_GET_LIST_PRE_ID
		/// <summary>
		/// For measure and output, the switch list comes before the count: 0x3060/0x3061, then
		/// 0x3062/0x3063. The pre-unit switch and count follow at 0x3064 and 0x3065.
		/// </summary>
		internal readonly int CmdGetListMeasLogSW = 0x3060; //SGT_GET_LIST_MEAS_SWITCH
		internal readonly int CmdGetListOutputLogSW = 0x3061; //SGT_GET_LIST_OUT_SWITCH
		internal readonly int CmdGetMeasLogDataNum = 0x3062; //SGT_GET_MEAS_SEL_NUM
		internal readonly int CmdGetOutputLogDataNum = 0x3063; //SGT_GET_OUT_SEL_NUM
		internal readonly int CmdGetListPreLogSW = 0x3064; //SGT_GET_LIST_PRE_SWITCH
		internal readonly int CmdGetPreLogDataNum = 0x3065; // SGT_GET_PRE_SEL_NUM
		/// <summary>
		/// Scene, calibration, scene group, dictionary and macro management share the 0x31xx block.
		/// Each title pair puts Get first, for example CmdGetTitleScn 0x3102 and CmdSetTitleScn
		/// 0x3103.
		/// </summary>
		internal readonly int CmdClrScn = 0x3100; //SGT_CLEAR_SCN
		internal readonly int CmdCopyScn = 0x3101; //SGT_COPY_SCN
		internal readonly int CmdGetTitleScn = 0x3102; // SGT_GET_SCN_TITLE
		internal readonly int CmdSetTitleScn = 0x3103; //SGT_SET_SCN_TITLE
		internal readonly int CmdGetScnNum = 0x3104; //SGT_GET_SCNNUM
		internal readonly int CmdCopyCalib = 0x3105; //SGT_COPY_CALIB
		internal readonly int CmdGetTitleCalib = 0x3106; //SGT_GET_CALIB_TITLE
		internal readonly int CmdSetTitleCalib = 0x3107; //SGT_SET_CALIB_TITLE
		internal readonly int CmdGetCalibNum = 0x3108; //SGT_GET_CALIB_NUM
		internal readonly int CmdClrCalib = 0x3109; //SGT_CLEAR_CALIB
		internal readonly int CmdClrScnGrp = 0x3110; //SGT_CLEAR_SCN_GRP
		internal readonly int CmdCopyScnGrp = 0x3111; //SGT_COPY_SCN_GRP
		internal readonly int CmdGetTitleScnGrp = 0x3112; //SGT_GET_SCN_GRP_TITLE
		internal readonly int CmdSetTitleScnGrp = 0x3113; //SGT_SET_SCN_GRP_TITLE
		internal readonly int CmdGetAuthorScn = 0x3114; //SGT_GET_SCN_AUTHOR
		internal readonly int CmdSetAuthorScn = 0x3115; //SGT_SET_SCN_AUTHOR
		internal readonly int CmdGetNoteScn = 0x3116; //SGT_GET_SCN_NOTE
		internal readonly int CmdSetNoteScn = 0x3117; //SGT_SET_SCN_NOTE
		internal readonly int CmdGetScnGrpNum = 0x3118; //SGT_GET_SCN_GRP_NUM
		internal readonly int CmdCopyDic = 0x3120; //SGT_COPY_DIC
		internal readonly int CmdGetTitleDic = 0x3121; //SGT_GET_DIC_TITLE
		internal readonly int CmdSetTitleDic = 0x3122; //SGT_SET_DIC_TITLE
		internal readonly int CmdGetDicNum = 0x3123; //SGT_GET_DIC_NUM
		internal readonly int CmdClrDic = 0x3124; //SGT_CLEAR_DIC
		internal readonly int CmdClrMacro = 0x3130; //SGT_CLEAR_MCR
		internal readonly int CmdGetTitleMacro = 0x3131; //SGT_GET_MCR_TITLE
		internal readonly int CmdSetTitleMacro = 0x3132; //SGT_SET_MCR_TITLE
		internal readonly int CmdGetMacroSize = 0x3133; //SGT_GET_MCR_SIZE
		/// <summary>
		/// List-title queries take 0x3140 to 0x3142. CmdGetTitleScn2 (0x3143) is a separate value
		/// from CmdGetTitleScn (0x3102).
		/// </summary>
		internal readonly int CmdGetListTitleScn = 0x3140; //SGT_GET_LIST_SCN_TITLE
		internal readonly int CmdGetListTitleCalib = 0x3141; //SGT_GET_LIST_CALIB_TITLE
		internal readonly int CmdGetListTitleDic = 0x3142; //SGT_GET_LIST_DIC_TITLE
		internal readonly int CmdGetTitleScn2 = 0x3143; // SGT_GET_SCN_TITLE2

		/// <summary>
		/// In the system block, the display format and size pairs put Get on the even value:
		/// 0x3210/0x3211 and 0x3212/0x3213.
		/// </summary>
		internal readonly int CmdGetSysData = 0x3200; //SGT_GET_SYSTEM
		internal readonly int CmdSetSysData = 0x3201; //SGT_SET_SYSTEM
		internal readonly int CmdSetPriorty = 0x3202; //SGT_SET_DSPPRIOR
		internal readonly int CmdGetDispImageFormat = 0x3210; //SGT_GET_DISP_FORMAT
		internal readonly int CmdSetDispImageFormat = 0x3211;  //SGT_SET_DISP_FORMAT
		internal readonly int CmdGetDispImageSize = 0x3212; //SGT_GET_DISP_SIZE
		internal readonly int CmdSetDispImageSize = 0x3213; //SGT_SET_DISP_SIZE;
		/// <summary>
		/// The log-count fields come in steps of three, ordered Max, Num, Clear. For kind k (0
		/// image, 1 profile, 2 data) the values are 0x3300 + 3k, +1 and +2. For data, k = 2 gives
		/// 0x3306, 0x3307 and 0x3308.
		/// </summary>
		internal readonly int CmdGetLogImageMax = 0x3300; //SGT_GET_LOGIMAGE_MAX
		internal readonly int CmdGetLogImageNum = 0x3301;  //SGT_GET_LOG_IMAGE_NUM
		internal readonly int CmdClrLogImageNum = 0x3302; //SGT_CLEAR_LOG_IMAGE_NUM
		internal readonly int CmdGetLogProfMax = 0x3303; //SGT_GET_PROF_MAX
		internal readonly int CmdGetLogProfNum = 0x3304; //SGT_GET_LOG_PROF_NUM
		internal readonly int CmdClrLogProfNum = 0x3305;  //SGT_CLEAR_LOG_PROF_NUM
		internal readonly int CmdGetLogDataMax = 0x3306;  // SGT_GET_DATALOG_MAX
		internal readonly int CmdGetLogDataNum = 0x3307; //SGT_GET_LOG_DATA_NO
		internal readonly int CmdClrLogDataNum = 0x3308; // SGT_CLEAR_LOG_DATA_NO
		/// <summary>
		/// Timing takes 0x3400 to 0x3402. The count, error and total reads take 0x3500 to 0x3503,
		/// and each matches a clear command in the 0x15xx block.
		/// </summary>
		internal readonly int CmdGetTimeMeas = 0x3400; // SGT_GET_TIME_MEST
		internal readonly int CmdStartTime = 0x3401; //SGT_START_TIME
		internal readonly int CmdGetProcTime = 0x3402; //SGT_GET_PROC_TIME
		internal readonly int CmdGetMeasureCount = 0x3500; //SGT_GET_TOTALCOUNT
		internal readonly int CmdGetErrRecord = 0x3501;//SGT_GET_ERRRECORD
		internal readonly int CmdGetErrCount = 0x3502; //SGT_GET_ERRCOUNT
		internal readonly int CmdGetTotalData = 0x3503; //SGT_GET_TOTALRESULT
		/// <summary>
		/// Teach and model commands run without gaps from 0x3600 to 0x360C. Dictionary registration
		/// and deletion sit at 0x3610 and 0x3611.
		/// </summary>
		internal readonly int CmdTeachUnit = 0x3600; //SGT_TEACH_UNIT
		internal readonly int CmdTeachCamera = 0x3601; //SGT_TECH_CAMERA
		internal readonly int CmdTeachPosition = 0x3602; //SGT_TECH_POSITION
		internal readonly int CmdTeachMeasure = 0x3603; //SGT_TECH_MEASURE
		internal readonly int CmdTeachOutput = 0x3604; //SGT_TEACH_OUTPUT
		internal readonly int CmdModelRegist = 0x3605; //SGT_TECH_MODELREGIST
		internal readonly int CmdAutoTeach = 0x3606; // SGT_TEACH_EFFICI
		internal readonly int CmdTeachPreUnit = 0x3607; // SGT_TECH_PRE
		internal readonly int CmdUpdateRefUnit = 0x3608; //SGT_UPDATE_REFUNIT
		internal readonly int CmdUpdateRefPreUnit = 0x3609; // SGT_UPDATE_REFPRE
		internal readonly int CmdUpdateRefMeasre = 0x360A; //SGT_UPDATE_REFMEASURE
		internal readonly int CmdModelPreUnit = 0x360B; //SGT_TECH_MDLRGT_PRE
		internal readonly int CmdModelMeasure = 0x360C; //SGT_TECH_MDLRGT_MEAS
		internal readonly int CmdRegistDicData = 0x3610; //SGT_TECH_DICREGIST
		internal readonly int CmdDeleteDicData = 0x3611; //SGT_TECH_DICDELETE
		/// <summary>
		/// Guided-setup commands take 0x3700 to 0x3709. CmdAskAutoSetFile takes the next value,
		/// 0x370A, rather than base | 0x6000 as the Ask figure fields do.
		/// </summary>
		internal readonly int CmdAutoSetStart = 0x3700; //SGT_GUIDED_SETUP_START
		internal readonly int CmdAutoSetStartImage = 0x3701; //SGT_GUIDED_SETUP_START_IMAGE
		internal readonly int CmdAutoSetStartPosition = 0x3702; //SGT_GUIDED_SETUP_START_POS
		internal readonly int CmdAutoSetStartMeasure = 0x3703; //SGT_GUIDED_SETUP_START_MEAS
		internal readonly int CmdAutoSetStartOutput = 0x3704; //SGT_GUIDED_SETUP_START_OUT
		internal readonly int CmdAutoSetEnd = 0x3705; //SGT_GUIDED_SETUP_END
		internal readonly int CmdAutoSetInput = 0x3706; //SGT_GUIDED_SETUP_INPUT
		internal readonly int CmdAUtoSetJudge = 0x3707; //SGT_GUIDED_SETUP_JUDGE
		internal readonly int CmdAutoSetTouch = 0x3708; //SGT_GUIDED_SETUP_TOUCH
		internal readonly int CmdAutoSetFile = 0x3709; //SGT_GUIDED_SETUP_FILE
		internal readonly int CmdAskAutoSetFile = 0x370A;
		/// <summary>
		/// Backup pairs put start on the even value and end on the odd one, from 0x3812 to 0x381D.
		/// No field uses 0x3800 to 0x3811.
		/// </summary>
		internal readonly int CmdBackupStartMeasUnit = 0x3812; //SGT_BACKUP_START_MEAS
		internal readonly int CmdBackupEndMeasUnit = 0x3813; //SGT_BACKUP_END_MEAS
		internal readonly int CmdBackupStartCameraUnit = 0x3814; //SGT_BACKUP_START_CAMERA
		internal readonly int CmdBackupEndCameraUnit = 0x3815; //SGT_BACKUP_END_CAMERA
		internal readonly int CmdBackupStartPosUnit = 0x3816; //SGT_BACKUP_START_POS
		internal readonly int CmdBackupEndPosUnit = 0x3817; //SGT_BACKUP_END_POS
		internal readonly int CmdBackupStartSysData = 0x3818; //SGT_BACKUP_START_SYS
		internal readonly int CmdBackupEndSysData = 0x3819; //SGT_BACKUP_END_SYS
		internal readonly int CmdBackupStartOutUnit = 0x381A;// SGT_BACKUP_START_OUT
		internal readonly int CmdBackupEndOutUnit = 0x381B; //SGT_BACKUP_END_OUT
		internal readonly int CmdBackupStartPreUnit = 0x381C; //SGT_BACKUP_START_PRE
		internal readonly int CmdBackupEndPreUnit = 0x381D; //SGT_BACKUP_END_PRE
		/// <summary>
		/// Communication-module commands take 0x3900 to 0x3907. Here Get is on the odd value and
		/// Set on the next even one, for example 0x3901 and 0x3902. The input/output state pairs at
		/// 0x3910 to 0x3913 revert to even Get, odd Set.
		/// </summary>
		internal readonly int CmdGetCommModuleList = 0x3900; //SGT_GET_COMMMODULE_LIST
		internal readonly int CmdGetCommModule = 0x3901; //SGT_GET_COMMMODULE
		internal readonly int CmdSetCommModule = 0x3902; //SGT_SET_COMMMODULE
		internal readonly int CmdGetCommModuleOnOff = 0x3903; //SGT_GET_COMMMODULE_ON_OFF
		internal readonly int CmdSetCommModuleOnOff = 0x3904; //SGT_SET_COMMMODULE_ON_OFF
		internal readonly int CmdGetCommModuleParameter = 0x3905; //SGT_GET_COMMMODULE_PARA
		internal readonly int CmdSetCommModuleParameter = 0x3906; //SGT_SET_COMMMODULE_PARA
		internal readonly int CmdSnedOptionalCmmData = 0x3907; // SGT_SEND_OPTIONAL_CMM_DATA
		internal readonly int CmdGetInputComState = 0x3910; //SGT_GET_INPUT_COM_STATE
		internal readonly int CmdSetInputComState = 0x3911; //SGT_SET_INPUT_COM_STATE
		internal readonly int CmdGetOutputComState = 0x3912; //SGT_GET_OUTPUT_COM_STATE
		internal readonly int CmdSetOutputComState = 0x3913; //SGT_SET_OUTPUT_COM_STATE
		/// <summary>
		/// 0x4000 to 0x4005 are read-only queries. There are no Set fields in that run.
		/// </summary>
		internal readonly int CmdGetHardwareVer = 0x4000; //SGT_GET_HARDWARE
		internal readonly int CmdGetSoftwareVer = 0x4001; //SGT_GET_SOFTWARE
		internal readonly int CmdGetColorMode = 0x4002; //SGT_GET_MODE
		internal readonly int CmdGetSizeCamImage = 0x4003; // SGT_GET_SIZE_IMAGE_CAMERA
		internal readonly int CmdGetLight = 0x4004; //SGT_GET_LIGHT
		internal readonly int CmdGetLens = 0x4005; //SGT_GET_LENS

		internal readonly int CmdGetSensorName = 0x4010; //SGT_GET_SENSOR_NAME
		internal readonly int CmdSetSensorName = 0x4011; //SGT_SET_SENSOR_NAME
		internal readonly int CmdGetSensorVersion = 0x4012; //SGT_GET_SENSOR_VERSION
		/// <summary>
		/// The read fields here match write fields in the 0x80xx block with the same low twelve
		/// bits. CmdReadMacAddr 0x4020 pairs with CmdWriteMacAddr 0x8020, and 0x4021 pairs with
		/// CmdSetWhiteBalance 0x8021.
		/// </summary>
		internal readonly int CmdReadMacAddr = 0x4020; //SGT_READ_MACADDR
		internal readonly int CmdReadWhiteBalance = 0x4021; //SGT_READ_WHITEBALANCE
		internal readonly int CmdreadEcatProductId = 0x4023; //SGT_READ_ECAT_PRODUCT_ID
		/// <summary>
		/// Capability and limit queries run without gaps from 0x4100 to 0x410C. Supported-format
		/// queries follow at 0x4110 and 0x4111.
		/// </summary>
		internal readonly int CmdGetFlowLimit = 0x4100; //SGT_GET_FLOW_LIMIT
		internal readonly int CmdGetProcItemNum = 0x4101; //SGT_GET_PROC_ITEM_NUM
		internal readonly int CmdGetListProcItemName = 0x4102; //SGT_GET_LIST_PROC_ITEM
		internal readonly int CmdGetBriefProcItem = 0x4103; //SGT_GET_BRIEF_PROC_ITEM
		internal readonly int CmdGetExtRefTable = 0x4104; // SGT_GET_EXTREFTBL
		internal readonly int CmdGetFigureSupport = 0x4105; // SGT_GET_FIG_SUPPT
		internal readonly int CmdGetProcUnitNumMax = 0x4106; //SGT_GET_PROCUNIT_MAX
		internal readonly int CmdGetCameraNumMax = 0x4107; //SGT_GET_BLOCK_MAX
		internal readonly int CmdGetPositionNumMax = 0x4108; //SGT_GET_POSITION_MAX
		internal readonly int CmdGetMeasureNumMax = 0x4109; //SGT_GET_MEASURE_MAX
		internal readonly int CmdGetOutputNumMax = 0x410A; //SGT_GET_OUTPUT_MAX
		internal readonly int CmdGetPreNumMax = 0x410B; //SGT_GET_PRE_MAX
		internal readonly int CmdGetProcItemEnabled = 0x410C; //SGT_GET_PROC_ITEM_ENABLE
		internal readonly int CmdGetMeasImageFormat = 0x4110; //SGT_GET_SUPPORTED_IMAGE_FORMAT
		internal readonly int CmdGetPreImageFormat = 0x4111;//SGT_GET_PRE_FORMAT
		internal readonly int CmdGetCmdTable = 0x4200; //SGT_GET_CMDTBL
		/// <summary>
		/// MSC version queries take 0x4400 to 0x4403, apart from the sensor software and hardware
		/// queries at 0x4000/0x4001.
		/// </summary>
		internal readonly int CmdGetMscSoftwareVer = 0x4400; //SGT_GET_MSC_SOFTWARE
		internal readonly int CmdGetMscHardwareVer = 0x4401; //SGT_GET_MSC_HARDWARE
		internal readonly int CmdGetMscSWVer2 = 0x4402; //SGT_GET_MSC_SWVER2
		internal readonly int CmdGetMscSWPFVer = 0x4403;  //SGT_GET_MSC_SWVER_PF
		internal readonly int CmdGetSensorConfigData = 0x4500; // SGT_GET_SENSOR_CONFIG_DATA
		internal readonly int CmdGetSensorExtUnit = 0x4510; // SGT_GET_SENSOR_EXT_UNIT
		/// <summary>
		/// Free memory, date/time and encoder-system commands each take their own 0x10 or 0x100
		/// slot: 0x4600, 0x4610/0x4611 and 0x4700 to 0x4702.
		/// </summary>
		internal readonly int CmdGetFreeMemory = 0x4600; //SGT_GET_FREE_MEM
		internal readonly int CmdGetDateTime = 0x4610; //SGT_GET_DATETIME
		internal readonly int CmdSetDateTime = 0x4611; //SGT_SET_DATETIME
		internal readonly int CmdCtrlEncSystem = 0x4700; //SGT_CTRL_ENC_SYSTEM
		internal readonly int CmdGetEncSystemVariable = 0x4701; //SGT_GET_ENC_SYS_VAR
		internal readonly int CmdSetEncSystemVariable = 0x4702; //SGT_SET_ENC_SYS_VAR
		/// <summary>
		/// Debug commands share the 0x65xx block: file commands at 0x6500 to 0x6503, display at
		/// 0x6510/0x6511 and mode switches at 0x6520/0x6521.
		/// </summary>
		internal readonly int CmdDbgFileDir = 0x6500; //SGT_DBG_FILE_DIR
		internal readonly int CmdDbgFileMeasure = 0x6501; //SGT_DBG_FILE_MEAS
		internal readonly int CmdDbgFileMeasureNext = 0x6502; //SGT_DBG_D_FILE_MEAS_NEXT
		internal readonly int CmdDbgFileMeasurePrev = 0x6503; //SGT_DBG_D_FILE_MEAS_PREV
		internal readonly int CmdDbgDisplaySetting = 0x6510; //SGT_DBG_DISP_SETTING
		internal readonly int CmdDbgTransDisplay = 0x6511; //SGT_DBG_TRANS_DISP
		internal readonly int CmdDbgSwitchAdjust = 0x6520; //SGT_DBG_SWITHC_ADJUST
		internal readonly int CmdDbgSwitchRun = 0x6521; //SGT_DBG_SWITH_RUN
		/// <summary>
		/// 0x7001 has no field, so connection control is 0x7000, 0x7002, 0x7003, 0x7004 and 0x700A.
		/// Transfer acknowledgement and stop/restart follow at 0x7010 to 0x7014.
		/// </summary>
		internal readonly int CmdConnect = 0x7000; //SGT_CONNECT
		internal readonly int CmdDisConnect = 0x7002; //SGT_DISCONNECT
		internal readonly int CmdInitSettingFinished = 0x7003; // SGT_INFO_SETTING_OVER
		internal readonly int CmdCheckConnect = 0x7004; // SGT_CHECK_CONNECT
		internal readonly int CmdEchoTcp = 0x700A; //SGT_ECHO
		internal readonly int CmdAckMeasEnd = 0x7010; //SGT_ACK_MEASURE_END
		internal readonly int CmdStopTrans = 0x7011; //SGT_STOP_TRANS
		internal readonly int CmdStopTransMeas = 0x7012; //SGT_STOP_TANS_MSR
		internal readonly int CmdRestartTrans = 0x7013; //SGT_RESTART_TRANS
		internal readonly int CmdRestartTransMeas = 0x7014;  //SGT_RESTART_TRANS_MEAS
		internal readonly int CmdWaitTimer = 0x7020; //(C_H'7020)  //処理速度制限用
		/// <summary>
		/// The Ask switch and mode fields take 0x7030 to 0x7034. Their values have no arithmetic
		/// link to CmdSwitchScn (0x1101) or the other plain switch fields.
		/// </summary>
		internal readonly int CmdAskSwitchScn = 0x7030; //SGT_ASK_SWITCH_SCN
		internal readonly int CmdAskModeChange = 0x7031; //SGT_ASK_MODE_CHAGNGE
		internal readonly int CmdAskUnitChange = 0x7032; //SGT_ASK_UNIT_CHANGE
		internal readonly int CmdAskSwitchCalib = 0x7033; //SGT_ASK_SWITCH_CALIB
		internal readonly int CmdAskSwitchDic = 0x7034; //SGT_ASK_SWITCH_DIC
		/// <summary>
		/// The Ask download/upload fields pack into 0x7100 to 0x710F, with Upload equal to Dwload
		/// plus one. They are not base | 0x6000. For example, CmdDwloadScnData is 0x1310, but
		/// CmdAskDwloadScn is 0x7102.
		/// </summary>
		internal readonly int CmdAskDwloadScnGrp = 0x7100; //SGT_ASK_DWLOAD_SGR
		internal readonly int CmdAskUploadScnGrp = 0x7101; //SGT_ASK_UPLOAD_SGR
		internal readonly int CmdAskDwloadScn = 0x7102; //SGT_ASK_DWLOAD_SCN
		internal readonly int CmdAskUploadScn = 0x7103; //SGT_ASK_UPLOAD_SCN
		internal readonly int CmdAskDwloadSysData = 0x7104; //SGT_ASK_DWLOAD_SYS
		internal readonly int CmdAskUploadSysData = 0x7105; //SGT_ASK_UPLOAD_SYS
		internal readonly int CmdAskDwloadAllData = 0x7106; //SGT_ASK_DWLOAD_ALL
		internal readonly int CmdAskUploadAllData = 0x7107; //SGT_ASK_UPLOAD_ALL
		internal readonly int CmdAskDwloadCmnGrp = 0x7108; //SGT_ASK_DWLOAD_CGR
		internal readonly int CmdAskUploadCmnGrp = 0x7109; //SGT_ASK_UPLOAD_CGR
		internal readonly int CmdAskDwloadCmn = 0x710A; //SGT_ASK_DWLOAD_CMN
		internal readonly int CmdAskUploadCmn = 0x710B; //SGT_ASK_UPLOAD_CMN
		internal readonly int CmdAskDwloadDrp = 0x710C; // SGT_ASK_DWLOAD_DGR
		internal readonly int CmdAskUploadDrp = 0x710D; //SGT_ASK_UPLOAD_DGR
		internal readonly int CmdAskDwloadDic = 0x710E; //SGT_ASK_DWLOAD_DIC
		internal readonly int CmdAskUploadDic = 0x710F; //SGT_ASK_UPLOAD_DIC
		internal readonly int CmdAskSetDispConfig = 0x7110; //SGT_ASK_SET_DISPCONFIG
		/// <summary>
		/// The OR 0x6000 rule does not apply to these two. 0x1210 | 0x6000 would give 0x7210, which
		/// is CmdAskGetLogImage. The Ask figure pair is 0x7120/0x7121 instead.
		/// </summary>
		internal readonly int CmdAskGetFigure = 0x7120; //SGT_ASK_GET_FIGDATA
		internal readonly int CmdAskSetFigure = 0x7121; //SGT_ASK_SET_FIGDATA
		internal readonly int CmdAskMeasAgainLogImage = 0x7130; // SGT_ASK_MEAST_AGAIN_LOGIMAGE
		internal readonly int CmdAskGetCmmID = 0x7140; //SGT_ASK_GET_COMMMODULE_ID
		internal readonly int CmdAskGetCmmSelect = 0x7141; // SGT_ASK_GET_COMMMODULE_SELECT
		internal readonly int CmdAskGetCmmValid = 0x7142; //SGT_ASK_GET_COMMMODULE_VALID
		internal readonly int CmdAskDwloadMcr = 0x7150; //SGT_ASK_DWLOAD_MCR
		internal readonly int CmdAskUploadMcr = 0x7151; //SGT_ASK_UPLOAD_MCR
		/// <summary>
		/// Single log-image and data-log Ask fields step by two: get, stop, restart at 0x7210,
		/// 0x7212, 0x7214, and again at 0x7220, 0x7222, 0x7224. The odd values in those runs have
		/// no field.
		/// </summary>
		internal readonly int CmdAskGetLogImage = 0x7210; // SGT_ASK_GET_LOGIMAGE
		internal readonly int CmdAStopLogImageMeas = 0x7212; //SGT_ASK_STOP_LOGIMAGE_MEST
		internal readonly int CmdRestartLogImageMeas = 0x7214; //SGT_ASK_RESTART_LOGIMAGE_MEST
		internal readonly int CmdAskGetLogData = 0x7220; //SGT_ASK_GET_DATALOG
		internal readonly int CmdStopLogDataMeas = 0x7222; //SGT_ASK_STOP_DATALOG_MEST
		internal readonly int CmdRestartLogDataMeas = 0x7224; //SGT_ASK_RESTART_DATALOG_MEST
		/// <summary>
		/// The bulk and switch Ask fields run without gaps from 0x7230 to 0x7238. Camera and
		/// dictionary images follow at 0x7240 and 0x7250.
		/// </summary>
		internal readonly int CmdASkGetAllLogImage = 0x7230; //SGT_ASK_GET_ALL_LOGIMAGE
		internal readonly int CmdAskGetMultiLogImage = 0x7231; //SGT_ASK_GET_MULTI_LOGIMAGE
		internal readonly int CmdAskGetAllLogData = 0x7232; //SGT_ASK_GET_ALL_DATALOG
		internal readonly int CmdAskGetMultiLogData = 0x7233; //SGT_ASK_GET_MULTI_DATALOG
		internal readonly int CmdAskGetMeasLogSW = 0x7234; //SGT_ASK_GET_MEAS_SWITCH
		internal readonly int CmdAskGetOutputLogSW = 0x7235; //SGT_ASK_GET_OUT_SWITCH
		internal readonly int CmdAskGetPreLogSW = 0x7236; //SGT_ASK_GET_PRE_SWITCH
		internal readonly int CmdAskGetSpecLogImage = 0x7237; //SGT_ASK_GET_SPEC_LOGIMAGE
		internal readonly int CmdAskGetRegImage = 0x7238; //SGT_ASK_GET_REG_IMAGE
		internal readonly int CmdAskGetCameraImage = 0x7240; //SGT_ASK_GET_CAMERA_IMAGE
		internal readonly int CmdAskGetDicImage = 0x7250; //SGT_ASK_GET_DIC_IMAGE
		/// <summary>
		/// Title list, reference table, figure support and command list Ask fields take 0x7400 to
		/// 0x7403. Sensor configuration is at 0x7500.
		/// </summary>
		internal readonly int CmdAskDwloadTitleList = 0x7400; //SGT_ASK_DWLOAD_TITLE_LIST
		internal readonly int CmdAskDwloadExtRefTable = 0x7401; //SGT_ASK_DWLOAD_EXTREFTABLE
		internal readonly int CmdAskGetFigSupport = 0x7402; //SGT_ASK_GET_FIG_SUPPT
		internal readonly int CmdAskGetCmdList = 0x7403;  //SGT_ASK_GET_CMD_LIST
		internal readonly int CmdAskSensorConfigData = 0x7500; //SGT_ASK_SENSOR_CONFIG_DATA
		/// <summary>
		/// Flash and FROM commands take the 0x80xx block. The MSC flash variants are their base
		/// values plus 0x800: 0x8010 becomes 0x8810, and 0x8011 becomes 0x8811.
		/// </summary>
		internal readonly int CmdFlashAskWriteData = 0x8010; //SGT_FLASH_ASK_WRITE_DATA
		internal readonly int CmdFlashExeWriteData = 0x8011; //SGT_FLASH_EXE_WRITE_DATA
		internal readonly int CmdClrFromData = 0x8012;//SGT_CLEAR_FROM_DATA
		internal readonly int CmdClrWriteFlag = 0x8013; //SGT_CLEAR_WRITE_FLAG
		internal readonly int CmdWriteMacAddr = 0x8020; //SGT_WRITE_MACADDR
		internal readonly int CmdSetWhiteBalance = 0x8021; //SGT_SET_WHITEBALANCE
		internal readonly int CmdSetIPSetting = 0x8022; //SGT_SET_IP_SETUP
		/// <summary>
		/// The FROM checks take 0x8040 to 0x8042. The update-file commands take 0x8080, 0x8820 and
		/// 0x8821.
		/// </summary>
		internal readonly int CmdCalcFromSum = 0x8040; //SGT_CALC_FROM_SUM
		internal readonly int CmdCalcFromXor = 0x8041;  //SGT_CALC_FROM_XOR
		internal readonly int CmdCheckFromData = 0x8042;  //SGT_CHECK_FROM_DATA
		internal readonly int CmdCheckUpdateFileSensor = 0x8080; //SGT_CHECK_UPDATE_FILE
		internal readonly int CmdFlashAskWriteDataMsc = 0x8810; //SGT_FLASH_ASK_WRITE_DATA_MSC
		internal readonly int CmdFlashExeWriteDataMsc = 0x8811; //SGT_FLASH_EXE_WRITE_DATA_MSC
		internal readonly int CmdCheckUpdateFile = 0x8820; //SGT_CHANGE_UPDATE_FILE
		internal readonly int CmdExeWriteUpdateFile = 0x8821; //SGT_EXE_WRITE_UPDATE_FILE
		/// <summary>
		/// The HWC commands fill 0x9000 to 0x9003, then 0x900F, 0x9011 and 0x9020. Parameter and
		/// dump commands use 0x91xx.
		/// </summary>
		internal readonly int CmdHwcChangeMode = 0x9000; //SGT_HWC_CHANGE_MODE
		internal readonly int CmdHwcExecAuto = 0x9001; //SGT_HWC_EXE_AUTO
		internal readonly int CmdHwcExecManual = 0x9002; //SGT_HWC_EXE_MANUAL
		internal readonly int CmdHwcExecAutoContinue = 0x9003; // SGT_HWC_EXE_AUTO_CONT
		internal readonly int CmdHwcGetHwcVer = 0x900F; //SGT_HWC_GET_HWC_VER
		internal readonly int CmdHwcFreezeDisp = 0x9011; //SGT_HWC_FREEZE_DISP
		internal readonly int CmdHwcReTransmitReq = 0x9020; //SGT_HWC_RETRANSMIT_REQ
		internal readonly int CmdHwcSetParam = 0x9101; //SGT_HWC_SET_PARAM
		internal readonly int CmdHwcGetParam = 0x9102; //SGT_HWC_GET_PARAM
		internal readonly int CmdHwcSetDumpTable = 0x9110; //SGT_HWC_SET_DUMP_TABLE
		internal readonly int CmdHwcGetDumpData = 0x9111; ///SGT_HWC_GET_DUMP_DATA
		internal readonly int CmdHwcExeDumpData = 0x9112; //SGT_HWC_EXE_DUMP
		internal readonly int CmdHwcClearDumpData = 0x9113; //SGT_HWC_CLEAR_DUMP
		/// <summary>
		/// The hardware-check commands use 0x98xx. From 0x9880 on, each setting has a set/get pair
		/// with Get one above Set, for example CmdHwChkSetSerialNo 0x9890 and CmdHwChkGetSerialNo
		/// 0x9891.
		/// </summary>
		internal readonly int CmdHwChkModeMsc = 0x9800; //SGT_HWCHK_MODE_MSC
		internal readonly int CmdHwChkAutoMsc = 0x9801; //SGT_HWCHK_AUTO_MSC
		internal readonly int CmdHwChkManual = 0x9802; //SGT_HWCHK_MANUAL
		internal readonly int CmdHwChkAutoCont = 0x9803; //SGT_HWCHK_AUTO_CONT
		internal readonly int CmdHwChkStopAutoCont = 0x9804; //SGT_HWCHK_STOP_AUOT_CONT
		internal readonly int CmdHwChkStopCurrent = 0x9805; //SGT_HWCHK_STOP_CURRENT
		internal readonly int CmdHwChkStartCurrent = 0x9806; //SGT_HWCHK_START_CURRENT
		internal readonly int CmdHwChkDisp = 0x9810; //SGT_HWCHK_DISP
		internal readonly int CmdHwChkDispUpdate = 0x9811; //SGT_HWCHK_DISPUPDATE
		internal readonly int CmdHwChkDumpDataMsc = 0x9820; //SGT_HWCHK_DUMP_DATA_MSC
		internal readonly int CmdHwChkConnect = 0x9870; //SGT_HWCHK_CONNECT
		internal readonly int CmdHwChkSetMacAddress = 0x9880; //SGT_HWCHK_SET_MACADDRESS
		internal readonly int CmdHwChkGetMacAddress = 0x9881; //SGT_HWCHK_GET_MACADDRESS
		internal readonly int CmdHwChkSetTcpConfig = 0x9888; //SGT_HWCHK_SET_TCPCONFIG
		internal readonly int CmdHwChkGetTcpConfig = 0x9889; //SGT_HWCHK_GET_TCPCONFIG
		internal readonly int CmdHwChkSetSerialNo = 0x9890; //SGT_HWCHK_SET_SERIALNO
		internal readonly int CmdHwChkGetSerialNo = 0x9891; //SGT_HWCHK_GET_SERIALNO
		internal readonly int CmdHwChkSetLangFlag = 0x98A0; //SGT_HWCHK_SET_LANGFLAG
		internal readonly int CmdHwChkGetLangFlag = 0x98A1; //SGT_HWCHK_GET_LANGFLAG
		internal readonly int CmdHwChkSetTimeFlag = 0x98B0; //SGT_HWCHK_SET_TIMEFLAG
		internal readonly int CmdHwChkGetTimeFlag = 0x98B1; //SGT_HWCHK_GET_TIMEFLAG
		/// <summary>
		/// Every value in this class lies between 0x1000 and 0x9901, so all of them fit an unsigned
		/// 16-bit field. Values from 0x8000 upward are greater than short.MaxValue and become
		/// negative if cast to short.
		/// </summary>
		internal readonly int CmdHwChkFromSumChk = 0x9900; //SGT_HWCHK_FROM_SUM_CHK
		internal readonly int CmdHwChkExportSum = 0x9901; //SGT_HWCHK_EXPORT_SUM


	}
}
