namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// Definitions shared with the socket layer.
    /// </summary>
    internal static class Define
    {
        /// <summary>
        /// UDP command ids of sensor search and IP setting, as the socket layer (MscCommon) sends
        /// them: the search request is 0x0100, static IP 0x0110, Ether static IP 0x0130. A reply
        /// id is the request id + 1.
        /// </summary>
        internal enum PacketCommand
        {
            GetInfoTResponse = 0x0101,
            SetStaticIpiResponse = 0x0111,
            IasSearchChangeIpAliasT = 0x0120,
            SetEtherStaticIpT = 0x0131
        }
    }
}
