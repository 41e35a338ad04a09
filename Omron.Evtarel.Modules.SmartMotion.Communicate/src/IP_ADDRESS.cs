/*
 * Holds four address bytes in an array created with each instance.
 */
using System.Security.Permissions;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
    internal class IP_ADDRESS
    {
        internal byte[] c = new byte[4];
    }
}
