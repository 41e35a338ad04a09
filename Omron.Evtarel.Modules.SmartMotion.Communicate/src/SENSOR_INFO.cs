/*
 * Holds one sensor's connection settings: port, auto-connect flag, socket number, three four-byte
 * address holders, and fixed-size byte buffers for name, model and MAC address.
 */
namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    internal class SENSOR_INFO
    {
        internal uint port;
        internal int isAutoConnect;
        internal int sockNo;
        internal IP_ADDRESS ip = new IP_ADDRESS();
        internal IP_ADDRESS subnetMask = new IP_ADDRESS();
        internal IP_ADDRESS defaultGateway = new IP_ADDRESS();
        internal byte[] sensorName = new byte[32];
        internal byte[] sensorModel = new byte[32];
        internal byte[] macAddress = new byte[20];
    };
}
