/*
 * Pairs an IP address string with an unsigned network configuration ID.
 */
namespace CShare.Model
{
    class ResolvedPeerSoftwareUpdate
    {
        public string IpAddress;
        public uint nNWConfigID;

        public ResolvedPeerSoftwareUpdate()
        {

        }
    }
}
