/*
 * Holds the state of one connection request: two address strings, a network configuration ID, an
 * interface type, a receiver type, and flags for progress and failure, all set in the constructor.
 */
using System.Net.NetworkInformation;

namespace CShare.Model
{
    public class RxConnectionRequest
    {
        public string IPAddress;
        public uint NwConfigId;
        public NetworkInterfaceType IfaceType;
        public bool IsRequestInProgress;
        public bool IsConnectionFailed;
        public string IpAddressToConnect;
        public LornedexHeader.ReceiverType eReceiverType;

        public RxConnectionRequest()
        {
            IPAddress = string.Empty;
            // The ID and receiver type start at NOT_CONFIGURED and the interface type at Unknown,
            // so a new request begins unconfigured.
            NwConfigId = LornedexConstants.NOT_CONFIGURED;
            IfaceType = NetworkInterfaceType.Unknown;
            IpAddressToConnect = string.Empty;
            IsConnectionFailed = false;
            IsRequestInProgress = false;
            eReceiverType = LornedexHeader.ReceiverType.NOT_CONFIGURED;
        }
    }
}
