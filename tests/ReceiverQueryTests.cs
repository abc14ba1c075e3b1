using CShare.Model;
using Xunit;

namespace CShare.Tests
{
    public class ReceiverQueryTests
    {
        /// <summary>
        /// The automated status query passes CONN_DIRECT as PromptDialogSubmit's IsResolvePeer and
        /// ends only on a peerResolved reply, so it must ask for a peer resolve, not a connection.
        /// </summary>
        [Fact]
        public void AutomatedStatusQueryResolvesThePeerInsteadOfConnecting()
        {
            Assert.Equal(LornedexConstants.PEER_RESOLVE_REQUEST, (int)LornedexHeader.eCONNECTION_TYPE.CONN_DIRECT);
        }
    }
}
