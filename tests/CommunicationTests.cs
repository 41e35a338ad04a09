using Omron.Evtarel.Modules.SmartMotion.Communicate;
using Xunit;

namespace Tests
{
    public class CommunicationTests
    {
        [Fact]
        public void ConnectingWhereNothingListensGivesAConnectError()
        {
            int port = Device.FreePort();
            using (VisionComm comm = new VisionComm("FQ2-S"))
            {
                Assert.Equal(CommErr.ErrmComConnect, comm.ConnectSensor(new byte[] { 127, 0, 0, 1 }, port, new byte[4], null));
                Assert.False(comm.IsConnect());
            }
        }
    }
}
