/*
 * Holds network connection state in public fields: the known interfaces, two maps keyed by IP
 * address string, and the current connection and session. The constructor sets an unconnected
 * state, with empty collections, empty address strings, and NOT_CONFIGURED (404) as both the
 * config id and the session id.
 */
#region Using Clauses
using System;
using System.Collections.Generic;
#endregion

namespace CShare.Model
{
    /// <summary>
    /// Contains all network configuration variables.
    /// </summary>
    public class NetworkConfigurationManager
    {
        #region Global Variables
        // Network variables
        public LornedexStructure.NetworkIface[] _NetworkInterface;
        public Dictionary<String, uint> IPAndConfigIdMap;
        public Dictionary<String, String> IPAndIFaceTypeMap;
        public uint ConnectedNetworkConfigId;
        public bool IsConnectionEstablished;
        public uint SessionId;
        public String ConnectedSelfIPAddress;
        public String ConnectedRXIPAddress;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public NetworkConfigurationManager()
        {
            // An empty array rather than null, so its Length can be read before any interfaces are
            // stored.
            _NetworkInterface = new LornedexStructure.NetworkIface[0];
            IPAndConfigIdMap = new Dictionary<String, uint>();
            IPAndIFaceTypeMap = new Dictionary<String, String>();

            ConnectedNetworkConfigId = LornedexConstants.NOT_CONFIGURED;
            ConnectedSelfIPAddress = string.Empty;
            ConnectedRXIPAddress = String.Empty;
            IsConnectionEstablished = false;
            // The int constant 404 fits in uint, so it converts to SessionId implicitly.
            SessionId = LornedexConstants.NOT_CONFIGURED;
        }
        #endregion
    }
}
