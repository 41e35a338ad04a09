namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
   /// <summary>
   /// This is exactly four bytes, one per address octet, held in a fixed buffer. The struct must be
   /// declared unsafe because of that buffer.
   /// </summary>
   internal unsafe struct _IP_ADDRESS
   {
      internal fixed byte c[4]; //<remarks>unsigned char</remarks>
   }

   /// <summary>Structure for sensor infomation</summary>
   internal unsafe struct _SENSOR_INFO
   {
      /// <summary>
      /// Field order and the fixed buffer sizes define this record's memory layout. Reordering or
      /// resizing a field shifts every later offset.
      /// </summary>
      internal uint port; //<remarks>Port number</remarks>//<remarks>unsigned short</remarks>
      internal _IP_ADDRESS ip; //<remarks>IP address</remarks>
      internal _IP_ADDRESS subnetMask; //<remarks>Subnet mask</remarks>
      internal _IP_ADDRESS defaultGateway; //<remarks>Default gateway</remarks>
      /// <summary>
      /// This is a 32-byte buffer, and the sensor model below it is another 32 bytes.
      /// </summary>
      internal fixed byte sensorName[32]; //<remarks>Sensor name ASCII (*)</remarks>
      internal fixed byte sensorModel[32]; //<remarks>Sensor model (*)</remarks>
      /// <summary>
      /// The MAC address is held as 20 bytes.
      /// </summary>
      internal fixed byte macAddress[20]; //<remarks>Mac Address (*)</remarks>
      /// <summary>
      /// This is an int rather than bool so the field stays four bytes wide. It holds 0 for not
      /// automatically connected and 1 for automatically connected.
      /// </summary>
      internal int isAutoConnect; //TRUE / FALSE //<remarks>0:Not automatically connected, 1: Automatically connected</remarks>
      internal int sockNo; //<remarks>Sock No.</remarks >
   }
}
