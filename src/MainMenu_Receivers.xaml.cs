/*
 * Manages the receiver list and the prompt dialogs of the main window. Receivers saved by IP
 * address are kept as a JSON dictionary of IP to name in the application settings; the Persist,
 * Remove and Load methods read and rewrite that dictionary and add or drop matching STATIC tiles
 * in _ReceiverItems. A repeating timer starts a background pass that copies the STATIC IPs on the
 * UI thread, then submits one direct connection request per IP and waits for each to be signalled
 * before trying the next. Connection requests are two-slot arrays built from the network
 * configuration maps, with an Ethernet entry preferred for the config id. Further handlers switch
 * to the View page, add incoming stream tiles and set the spotlight button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CShare.Model;

namespace CShare
{
    /// <summary>
    /// Interaction logic for MainMenu.xaml
    /// </summary>
    public partial class MainMenu : Window, INotifyPropertyChanged
    {
        #region User Defined Methods
        /// <summary>
        /// Persists Rx_Name against the target IP of each request that is flagged in progress and
        /// has not failed. Array_RxConnectionRequest is then cleared, and because it goes by ref
        /// the field itself ends up null.
        /// </summary>
        private void SaveStaticIPAddress(string Rx_Name)
        {
            if (Array_RxConnectionRequest != null)
            {
                foreach (RxConnectionRequest rxObj in Array_RxConnectionRequest)
                {
                    if(rxObj.IsRequestInProgress && !rxObj.IsConnectionFailed)
                    {
                        PersistStaticIpAddress(rxObj.IpAddressToConnect, Rx_Name);
                    }
                }
            }
            CleanRxConnectionRequestInstance(ref Array_RxConnectionRequest);
        }

        /// <summary>
        /// Does nothing, not even removing a tile, when nothing is stored or the IP is not a key.
        /// Otherwise the entry is dropped, the settings are saved and the STATIC tile for that IP
        /// is removed.
        /// </summary>
        private void RemovePersistedIpAddress(string IP_Address)
        {
            var _dictIpAddress = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(CShare.Properties.Settings.Default.Rx_Ip_JSON); 
            if ((_dictIpAddress != null) && _dictIpAddress.ContainsKey(IP_Address))
            {
                _dictIpAddress.Remove(IP_Address);
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(_dictIpAddress);
                if (!String.IsNullOrEmpty(json))
                {
                        CShare.Properties.Settings.Default.Rx_Ip_JSON = json; 
                        CShare.Properties.Settings.Default.Save();
                }
                RemoveStaticReceiverList(IP_Address);
            }
        }

        /// <summary>
        /// Inserts or overwrites the name for IPAddress, so saving the same IP twice keeps one
        /// entry holding the latest name. When nothing is stored yet, a new dictionary is started.
        /// </summary>
        private void PersistStaticIpAddress(string IPAddress, string Rx_Name)
        {
            var _dictIpAddress = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(CShare.Properties.Settings.Default.Rx_Ip_JSON); 
            if (_dictIpAddress == null)
            {
                _dictIpAddress = new Dictionary<string, string>();
            }
            if (!_dictIpAddress.ContainsKey(IPAddress))
            {
                _dictIpAddress.Add(IPAddress, Rx_Name);
            }
            else
            {
                _dictIpAddress[IPAddress] = Rx_Name;
            }
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(_dictIpAddress);
            if (!String.IsNullOrEmpty(json))
            {
                CShare.Properties.Settings.Default.Rx_Ip_JSON = json; 
                    CShare.Properties.Settings.Default.Save();
            }
        }
        /// <summary>
        /// Removes only LIVE tiles. STATIC and CONNECT_VIA_IP tiles stay.
        /// </summary>
        private void ClearReceiverList()
        {
            // ToList takes a snapshot, because removing from _ReceiverItems while enumerating the
            // lazy Where over it would throw.
            List<ReceiverItem> _ReceiverItemList = _ReceiverItems.Where(x => x.ReceiverTypeProperty == LornedexHeader.ReceiverType.LIVE).ToList();
            foreach (var item in _ReceiverItemList)
            {
                // Frees the native device info held by the tile before the tile is dropped; a zero
                // pointer, as on simulated tiles, is skipped.
                if (item.PointerDevicesParam != IntPtr.Zero)
                    LornedexWrapperAPI.PPCast_DeviceInfoFree(item.PointerDevicesParam);
                _ReceiverItems.Remove(item);
            }
        }

        /// <summary>
        /// Hides the stream, layout, annotate and whiteboard controls on the participant marked as
        /// self, under ParticipantListLock. First() requires such a participant to exist and throws
        /// if none does.
        /// </summary>
        private void ResetOwnPermission()
        {
            lock (ParticipantListLock)
            {
                var ParticipantObj = ParticipantCollection.Where(x => x.IsSelfIP == 1).First();
                ParticipantObj.StreamControlVisibility = Visibility.Collapsed;
                ParticipantObj.ViewLayoutVisibility = Visibility.Collapsed;
                ParticipantObj.AnnotateVisibility = Visibility.Collapsed;
                ParticipantObj.SaveWhiteBoardVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Picks the first entry in IPAndConfigIdMap that is NOT_CONFIGURED and has a non-empty
        /// key. Its position is then used as an index into _NetworkInterface, so both collections
        /// must list interfaces in the same order. Example: entries {A: 3, B: NOT_CONFIGURED} give
        /// position 1 and _NetworkInterface[1]. If no entry qualifies, nothing is notified.
        /// </summary>
        private void ConfigureNextNetworkIface()
        {
            int IFaceIdx = -1;
            int pos = 0;
            foreach (KeyValuePair<string, uint> _kv in _NetworkConfigurationManagerObj.IPAndConfigIdMap)
            {
                if ((_kv.Value == LornedexConstants.NOT_CONFIGURED) && (_kv.Key != string.Empty))
                {
                    IFaceIdx = pos;
                    Log.Info(string.Concat("nSelectedIface:", IFaceIdx));
                    break;
                }
                pos++;
            }
            if (IFaceIdx == -1)
            {
                return;
            }
            else {
                NotifyNewInterfaceToCore(_NetworkConfigurationManagerObj._NetworkInterface[IFaceIdx]);
            }
        }

        /// <summary>
        /// Appends the CONNECT_VIA_IP tile. It has no name and an empty IP, and shows the
        /// connect-via-IP grid instead of the normal receiver grid.
        /// </summary>
        private void DefaultReceiveritem()
        {
            _ReceiverItems.Add(new ReceiverItem()
            {
                WrapPanelHeight = RxListWrapPanelHeight,
                WrapPanelWidth = RxListWrapPanelWidth,
                WrapPanel_Margin = RxListWrapPanelMargin,
                GRD_Margin = RxListGridMargin,
                ReceiverImageWidth = RxListImageWidth,
                ReceiverImageHeight = RxListImageHeight,
                Line_Margin = RxListLineMargin,
                ReceiverItemFontSize = RxListNameFontsize,
                ReceiverName = null,
                SecurityImage = null,
                IpAddress = string.Empty,
                ReceiverTypeProperty = LornedexHeader.ReceiverType.CONNECT_VIA_IP,
                CircleRadius = RxListCircleRadius,
                CircleThickness = RxListCircleThickness,
                CircleWidthAndHeight = RxListCircleWidthAndHeight,
                NormalRxGrdVisibility = Visibility.Collapsed,
                ConnectViaIpRxGrdVisibility = Visibility.Visible,
                RxNameFirstCharFontSize = RxNameFirstCharFontSize,
                DropShadowEffectOpacity = 0.4,
                PopupInAction = LornedexHeader.eRxPopup.None
            });
        }

        private void RemoveStaticReceiverList(string IpAddress)
        {
            // Matches STATIC tiles by exact IP string; only the first match is removed.
            var _ReceiverItemList = _ReceiverItems.Where(x => (x.ReceiverTypeProperty == LornedexHeader.ReceiverType.STATIC) && (x.IpAddress.Equals(IpAddress)));
            if ((_ReceiverItemList != null) && (_ReceiverItemList.Count() > 0))
            {
                _ReceiverItems.Remove(_ReceiverItemList.FirstOrDefault());
            }
        }

        /// <summary>
        /// Adds a STATIC tile for each saved IP and name. AddStaticReceiverList skips IPs that
        /// already have a non-LIVE tile, so calling this again adds no duplicates.
        /// </summary>
        private void LoadStaticReceiverList()
        {
            var _dictIpAddress = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(CShare.Properties.Settings.Default.Rx_Ip_JSON); 
            if (_dictIpAddress != null)
            {
                foreach (var item in _dictIpAddress)
                {
                    AddStaticReceiverList(item.Key.ToString(), item.Value.ToString());
                }
            }
        }

        /// <summary>
        /// Restores the STATIC tile for one IP, but only if that IP is still saved in the settings.
        /// </summary>
        private void ShowStaticReceiver(string IpAddress)
        {
            var _dictIpAddress = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(CShare.Properties.Settings.Default.Rx_Ip_JSON); 
            if ((_dictIpAddress != null) && (_dictIpAddress.ContainsKey(IpAddress)))
            {
                AddStaticReceiverList(IpAddress, _dictIpAddress[IpAddress]);
            }
        }
        /// <summary>
        /// Called when a LIVE receiver appears. The saved entry is kept and its name updated to
        /// Rx_Name so that ShowStaticReceiver can later restore it under the current name. The
        /// STATIC tile is then removed so the IP is not listed twice.
        /// </summary>
        private void RemoveStaticReceiver(string IpAddress, string Rx_Name)
        {
            var _dictIpAddress = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(CShare.Properties.Settings.Default.Rx_Ip_JSON); 
            // With an empty Rx_Name the settings are left untouched, but the tile is still removed
            // below.
            if ((_dictIpAddress != null) && (!String.IsNullOrEmpty(Rx_Name)))
            {
                // IPs that are not saved are not added here; the dictionary is written back
                // unchanged.
                if (_dictIpAddress.ContainsKey(IpAddress))
                {
                    _dictIpAddress[IpAddress] = Rx_Name;
                }
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(_dictIpAddress);
                if (!String.IsNullOrEmpty(json))
                {
                        CShare.Properties.Settings.Default.Rx_Ip_JSON = json;
                        CShare.Properties.Settings.Default.Save();
                }
            }
            var _ReceiverItemList = _ReceiverItems.Where(x => (x.ReceiverTypeProperty == LornedexHeader.ReceiverType.STATIC) && (x.IpAddress.Equals(IpAddress)));
            if ((_ReceiverItemList != null) && (_ReceiverItemList.Count() > 0))
            {
                _ReceiverItems.Remove(_ReceiverItemList.FirstOrDefault());
            }
        }

        /// <summary>
        /// Returns true when at least one LIVE tile carries exactly this IP string.
        /// </summary>
        private bool IsLiveRxExist(string IPAddress)
        {
            bool IsExist = false;
            var _ReceiverItemList = _ReceiverItems.Where(x => (x.ReceiverTypeProperty == LornedexHeader.ReceiverType.LIVE) && (x.IpAddress.Equals(IPAddress)));
            if ((_ReceiverItemList != null) && (_ReceiverItemList.Count() > 0))
            {
                IsExist = true;
            }
            return IsExist;
        }

        private void AddStaticReceiverList(string IpAddress, string Rx_Name)
        {

            // Any tile with this IP that is not LIVE, whether STATIC or CONNECT_VIA_IP, blocks the
            // insert. A LIVE tile with the same IP does not.
            var _ReceiverItemList = _ReceiverItems.Where(x => ((x.IpAddress.Equals(IpAddress)) && (!(x.ReceiverTypeProperty == LornedexHeader.ReceiverType.LIVE))));
            if (_ReceiverItemList.Count() == 0)
            {
                // STATIC tiles go to the front of the list, while LIVE tiles are appended.
                // RxNameFirstChar needs a name of at least one character, or Substring throws.
                _ReceiverItems.Insert(0, new ReceiverItem
                {
                    WrapPanelWidth = RxListWrapPanelWidth,
                    WrapPanelHeight = RxListWrapPanelHeight,
                    WrapPanel_Margin = RxListWrapPanelMargin,
                    GRD_Margin = RxListGridMargin,
                    Line_Margin = RxListLineMargin,
                    ReceiverImageWidth = RxListImageWidth,
                    ReceiverImageHeight = RxListImageHeight,
                    IPAddressFontsize = RxListIpAddressFontSize,
                    ReceiverItemFontSize = RxListNameFontsize,
                    StatusIconWidthandHeight = RxListStatusIconWidthAndHeight,
                    SecurityImage = null,
                    ReceiverImage = ReceiverImage,
                    IpAddress = IpAddress,
                    ReceiverName = Rx_Name,
                    ReceiverTypeProperty = LornedexHeader.ReceiverType.STATIC,
                    UpdateInfoMargin = RxListUpdateInfoMargin,
                    UpdateInfoWidthAndHeight = RxListUpdateInfoWidthAndHeight,
                    CircleRadius = RxListCircleRadius,
                    CircleThickness = RxListCircleThickness,
                    CircleWidthAndHeight = RxListCircleWidthAndHeight,
                    RxNameFirstChar = Rx_Name.Substring(0, 1),
                    RxNameFirstCharFontSize = RxNameFirstCharFontSize,
                    NormalRxGrdVisibility = Visibility.Visible,
                    ConnectViaIpRxGrdVisibility = Visibility.Collapsed,
                    DropShadowEffectOpacity = 0.4,
                    PopupInAction = LornedexHeader.eRxPopup.None
                });
            }
        }

        /// <summary>
        /// Appends a LIVE tile built from the native device info, then removes any STATIC tile for
        /// the same IP through RemoveStaticReceiver.
        /// </summary>
        private void LoadReceiverList(LornedexStructure.C_DeviceInfo _devInfo)
        {
            try
            {
                Log.Info("Method:LoadReceiverList() Begins...");
                // The initializer runs before Add, so if it throws, for example on an empty
                // FriendlyName in Substring, no tile is added and the catch only logs it.
                _ReceiverItems.Add(new ReceiverItem()
                {
                    WrapPanelWidth = RxListWrapPanelWidth,
                    WrapPanelHeight = RxListWrapPanelHeight,
                    WrapPanel_Margin = RxListWrapPanelMargin,
                    GRD_Margin = RxListGridMargin,
                    Line_Margin = RxListLineMargin,
                    ReceiverImageWidth = RxListImageWidth,
                    ReceiverImageHeight = RxListImageHeight,
                    IPAddressFontsize = RxListIpAddressFontSize,
                    StatusIconWidthandHeight = RxListStatusIconWidthAndHeight,
                    ReceiverItemFontSize = RxListNameFontsize,
                    ReceiverImage = ReceiverImage,
                    DisplayTimeOut = LornedexConstants.RX_LIST_DISPLAY_TIME_OUT,
                    OnlineStatus =(_devInfo.PartyCreated==1) ? new BrushConverter().ConvertFrom("#be8406") as SolidColorBrush : new BrushConverter().ConvertFrom("#06be36") as SolidColorBrush,
                    FlipAccessControlMode = _devInfo.FlipAccessControlMode,
                    ReceiverName = _devInfo.FriendlyName,
                    IpAddress = _devInfo.PcIP,
                    PointerDevicesParam = _devInfo.pDevicesParam,
                    ReceiverTypeProperty = LornedexHeader.ReceiverType.LIVE,
                    RxNameFirstChar = _devInfo.FriendlyName.Substring(0, 1),
                    VersionInfo = GetUpdateStatus(_devInfo.nCurVersion, _devInfo.nMinVersion, _devInfo.isTxVersionUpdateNeeded),
                    UpdateInfo = GetUpdateAvailableImage(GetUpdateStatus(_devInfo.nCurVersion, _devInfo.nMinVersion, _devInfo.isTxVersionUpdateNeeded)),
                    UpdateInfoMargin = RxListUpdateInfoMargin,
                    UpdateInfoWidthAndHeight = RxListUpdateInfoWidthAndHeight,
                    CircleRadius = RxListCircleRadius,
                    CircleThickness = RxListCircleThickness,
                    CircleWidthAndHeight = RxListCircleWidthAndHeight,
                    RxNameFirstCharFontSize = RxNameFirstCharFontSize,
                    NormalRxGrdVisibility = Visibility.Visible,
                    ConnectViaIpRxGrdVisibility = Visibility.Collapsed,
                    DropShadowEffectOpacity = 0.4,
                    PopupInAction = LornedexHeader.eRxPopup.None
                });
                // Runs after the Add, so for a moment both a LIVE and a STATIC tile for this IP
                // can be in the list.
                RemoveStaticReceiver(_devInfo.PcIP, _devInfo.FriendlyName);
                Log.Info("Method:LoadReceiverList() Ends...");
            }
            catch (Exception ex)
            {
                Log.Fatal("Method:LoadReceiverList() Exception: ", ex);
            }
        }

        /// <summary>
        /// Appends Count fixed test LIVE tiles; zero or a negative Count adds none. Their pointer
        /// is zero, so ClearReceiverList removes them without calling the native free.
        /// </summary>
        private void SimulateReceiverListLoading(int Count)
        {
            for (int i = 0; i < Count; i++)
            {
                _ReceiverItems.Add(new ReceiverItem
                {
                    WrapPanelWidth = RxListWrapPanelWidth,
                    WrapPanelHeight = RxListWrapPanelHeight,
                    WrapPanel_Margin = RxListWrapPanelMargin,
                    GRD_Margin = RxListGridMargin,
                    Line_Margin = RxListLineMargin,
                    ReceiverImageWidth = RxListImageWidth,
                    ReceiverImageHeight = RxListImageHeight,
                    IPAddressFontsize = RxListIpAddressFontSize,
                    StatusIconWidthandHeight = RxListStatusIconWidthAndHeight,
                    ReceiverImage = ReceiverImage,
                    ReceiverItemFontSize = RxListNameFontsize,
                    OnlineStatus = new BrushConverter().ConvertFrom("#be8406") as SolidColorBrush,
                    FlipAccessControlMode = LornedexHeader.ePP_PPCast_FlipAccessControlMode.kPP_PPCast_FlipPINAuthentication,
                    ReceiverName = "Test Rx",
                    IpAddress = "192.168.777.777",
                    PointerDevicesParam = IntPtr.Zero,
                    ReceiverTypeProperty = LornedexHeader.ReceiverType.LIVE,
                    DisplayTimeOut = LornedexConstants.RX_LIST_DISPLAY_TIME_OUT,
                    VersionInfo = GetUpdateStatus(400100u, 400100u, LornedexHeader.ePP_PPCast_VersionUpdate.kPP_PPCast_VersionUpdate_NotRequired),
                    UpdateInfo = GetUpdateAvailableImage(GetUpdateStatus(400100u, 400100u, LornedexHeader.ePP_PPCast_VersionUpdate.kPP_PPCast_VersionUpdate_NotRequired))
                });
            }
        }

        private void Lst_Receiver_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Marks every key press in the receiver list as handled except one whose SystemKey is F4.
        /// Alt+F4 therefore still reaches the window and can close it.
        /// </summary>
        private void Lst_Receiver_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.SystemKey == System.Windows.Input.Key.F4)
            {
                return;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Prefers the first Ethernet request and otherwise falls back to element 0, so the array
        /// needs at least one element. CreateRxConnectionRequestInstance always gives two.
        /// NOT_CONFIGURED comes back when the chosen request has no config id.
        /// </summary>
        public uint GetDefaultNwConfigID_ConnectionRequestObj(ref RxConnectionRequest[] RxConnectionRequestObj)
        {
            uint DefaultNwConfigID = LornedexConstants.NOT_CONFIGURED;
            var _ConnectionRequestObj = RxConnectionRequestObj.Where(x => x.IfaceType == NetworkInterfaceType.Ethernet);
            if ((_ConnectionRequestObj != null) && (_ConnectionRequestObj.Count() > 0))
            {
                DefaultNwConfigID = _ConnectionRequestObj.FirstOrDefault().NwConfigId;
                // The chosen request is flagged as in progress. SaveStaticIPAddress later persists
                // only a flagged request that has not failed.
                _ConnectionRequestObj.FirstOrDefault().IsRequestInProgress = true;
            }
            else
            {
                // No Ethernet request exists, so the first slot, whatever its interface type, is
                // used.
                DefaultNwConfigID = RxConnectionRequestObj[0].NwConfigId;
                RxConnectionRequestObj[0].IsRequestInProgress = true;
            }
            return DefaultNwConfigID;
        }

        /// <summary>
        /// Builds a fixed array of two requests. Slots are filled in the enumeration order of
        /// IPAndIFaceTypeMap, and each map entry takes the next slot.
        /// </summary>
        public RxConnectionRequest[] CreateRxConnectionRequestInstance()
        {
            RxConnectionRequest[] ArrayObj = new RxConnectionRequest[2];
            for (int i = 0; i < ArrayObj.Count(); i++)
            {
                ArrayObj[i] = new RxConnectionRequest();
            }
            int pos = 0;
            foreach (KeyValuePair<string, string> _kv in _NetworkConfigurationManagerObj.IPAndIFaceTypeMap)
            {
                RxConnectionRequest RxObject = ArrayObj[pos]; 
                // Only "Ethernet" and "Wi-Fi" set IfaceType. Any other value leaves the slot's
                // existing IfaceType in place, while its IPAddress is still set.
                if ("Ethernet".Equals(_kv.Value))
                {
                    RxObject.IfaceType = NetworkInterfaceType.Ethernet;
                }
                if ("Wi-Fi".Equals(_kv.Value))
                {
                    RxObject.IfaceType = NetworkInterfaceType.Wireless80211;
                }
                RxObject.IPAddress = _kv.Key;
                pos += 1;
            }

            // Config ids come from a second map keyed by the same IP. A slot whose IP is not in
            // that map keeps its existing NwConfigId.
            foreach (RxConnectionRequest _rx in ArrayObj)
            {
                if (_NetworkConfigurationManagerObj.IPAndConfigIdMap.ContainsKey(_rx.IPAddress))
                {
                    _rx.NwConfigId = _NetworkConfigurationManagerObj.IPAndConfigIdMap[_rx.IPAddress];
                }
            }
            return ArrayObj;
        }

        /// <summary>
        /// Nulls each element and then the caller's variable. Because the parameter is ref, a field
        /// passed in is itself set to null.
        /// </summary>
        public void CleanRxConnectionRequestInstance(ref RxConnectionRequest[] Array_RxConnReqObj)
        {
            if (Array_RxConnReqObj != null)
            {
                for (int i = 0; i < Array_RxConnReqObj.Count(); i++)
                {
                    Array_RxConnReqObj[i] = null;
                }
                Array_RxConnReqObj = null;
            }
        }

        /// <summary>
        /// System.Timers.Timer repeats by default, so TM_AutomatedRxQuery_Elapsed fires every
        /// AUTOMATED_RX_STATUS_QUERY_INTERVAL until stopped. Setting Enabled already starts it, and
        /// Start has the same effect.
        /// </summary>
        private void InitializeAutomatedRxStatusQueryTimer()
        {
            TM_AutomatedRxQuery = new System.Timers.Timer();
            TM_AutomatedRxQuery.Elapsed += new ElapsedEventHandler(TM_AutomatedRxQuery_Elapsed);
            TM_AutomatedRxQuery.Interval = LornedexConstants.AUTOMATED_RX_STATUS_QUERY_INTERVAL;
            TM_AutomatedRxQuery.Enabled = true;
            TM_AutomatedRxQuery.Start();
        }

        private void TM_AutomatedRxQuery_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed is raised on a thread-pool thread. The query runs on its own STA thread so
            // that its blocking waits hold neither the timer nor the UI thread. A tick that comes
            // while the previous pass still runs starts nothing.
            if (Interlocked.Exchange(ref AutomatedRxQueryRunning, 1) == 1)
            {
                return;
            }
            // The flag set by Interlocked.Exchange above is only reset at the end of
            // AutomatedReceiverStatusQuery.
            Thread queryThread = new Thread(AutomatedReceiverStatusQuery);
            queryThread.SetApartmentState(ApartmentState.STA);
            queryThread.Start();
        }

        private void AutomatedReceiverStatusQuery()
        {
            // StaticRxList is only a lazy query and is enumerated inside the lock; the loop below
            // uses the copied StaticRxIps array.
            IEnumerable<String> StaticRxList = null;
            String[] StaticRxIps = new String[] { };
            // Take a snapshot of the STATIC receiver IPs on the UI thread, where _ReceiverItems is
            // changed. The Wait below makes this thread block until the copy is filled in.
            DispatcherOperation QueryStaticRxList = this.Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
            {
                lock (ReceiverListLock)
                {
                    // With one item or fewer, nothing is copied. StaticRxIps stays empty and no
                    // query runs this tick.
                    if (_ReceiverItems.Count > 1)
                    {
                        StaticRxList = _ReceiverItems.Where(x => x.ReceiverTypeProperty == LornedexHeader.ReceiverType.STATIC).Select(Y => Y.IpAddress);
                        // Copy the IPs into an array. The loop further down then never enumerates
                        // the lazy query over _ReceiverItems from this background thread.
                        Array.Resize(ref StaticRxIps, StaticRxList.Count());
                        int pos = 0;
                        foreach (String Ipaddress in StaticRxList)
                        {
                            StaticRxIps[pos] = Ipaddress;
                            pos++;
                        }
                    }
                }
            }));
            // Blocks this background thread until the snapshot delegate has run on the UI thread.
            QueryStaticRxList.Wait();
            if ((StaticRxIps != null) && (StaticRxIps.Count() > 0))
            {
                foreach (string RxIp in StaticRxIps)
                {
                    // A fresh two-slot request array is built for each IP and kept in
                    // AutomatedRxConnectionRequestObj. Every slot targets the same IP and is
                    // tagged AUTOMATED_STATUS_QUERY, so this pass can be told apart from a
                    // connection the user started.
                    AutomatedRxConnectionRequestObj = this.CreateRxConnectionRequestInstance();
                    foreach (RxConnectionRequest _Rx in AutomatedRxConnectionRequestObj)
                    {
                        _Rx.IpAddressToConnect = RxIp;
                        _Rx.eReceiverType = LornedexHeader.ReceiverType.AUTOMATED_STATUS_QUERY;
                    }
                    // Also flags the chosen slot as in progress. With NOT_CONFIGURED, this IP is
                    // skipped and the request array is cleared.
                    uint NwConfigID = this.GetDefaultNwConfigID_ConnectionRequestObj(ref AutomatedRxConnectionRequestObj);
                    if (NwConfigID != LornedexConstants.NOT_CONFIGURED)
                    {

                        // PromptDialogSubmit runs on the UI thread as a direct IP-entry connection
                        // with the chosen config id. Wait only covers its dispatch; the WaitOne
                        // below covers its result.
                        DispatcherOperation QueryRxConnectionRequest = 
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
                        {
                            PromptDialogSubmit(CShare.Model.LornedexConstants.PopDialog.IpEntry, RxIp, (int)LornedexHeader.eCONNECTION_TYPE.CONN_DIRECT, NwConfigID);
                        }));
                        QueryRxConnectionRequest.Wait();
                        // Wait until ResetEvent_AutomatedRx is signalled, so that only one
                        // receiver is queried at a time. The next IP is not tried until then.
                        ResetEvent_AutomatedRx.WaitOne();
                    }
                    else
                    {
                        CleanRxConnectionRequestInstance(ref AutomatedRxConnectionRequestObj);
                    }
                }
            }
            // Lets the next timer tick start a new pass.
            AutomatedRxQueryRunning = 0;
        }

        /// <summary>
        /// Stores the requested state on the dialog before closing it. The reference is then
        /// dropped, so the next ShowPromptDialog creates a new window.
        /// </summary>
        private void ClosePromptDialog(CShare.Model.LornedexConstants.PopDialog SetDialog)
        {
            if (PromptDialogWindow_Obj != null)
            {
                PromptDialogWindow_Obj.DialogState = SetDialog;
                PromptDialogWindow_Obj.Close();
                PromptDialogWindow_Obj = null;
            }
        }

        /// <summary>
        /// If a dialog already exists, it is shown again without being modal and switched to PIN
        /// entry for the receiver, but only when its back button is enabled; otherwise nothing
        /// happens. A new dialog is owned by this window and opened with ShowDialog, which blocks
        /// until it closes.
        /// </summary>
        private void ShowPromptDialog(CShare.Model.LornedexConstants.PopDialog RequestedDialog, string _ReceiverName)
        {
            if (PromptDialogWindow_Obj != null)
            {
                if (PromptDialogWindow_Obj.ToShowBackButton == true)
                {
                    PromptDialogWindow_Obj.Show();
                    PromptDialogWindow_Obj.ShowPinEntry(_ReceiverName);
                }
            }
            else
            {
                PromptDialogWindow_Obj = new PromptDialogWindow(RequestedDialog, _ReceiverName);
                PromptDialogWindow_Obj.Owner = this;
                PromptDialogWindow_Obj.ShowDialog();
            }
        }

        /// <summary>
        /// Cancelling PIN entry cancels the pending flip connection, and scanning resumes only when
        /// that call returns 0. Cancelling IP entry hides the loading overlay. Either way the
        /// caller's dialog value is reset to None through ref and the dialog reference is dropped
        /// without closing it.
        /// </summary>
        public void PromptDialogCancel(ref CShare.Model.LornedexConstants.PopDialog DialogSelected)
        {
            switch (DialogSelected)
            {
                case CShare.Model.LornedexConstants.PopDialog.PinEntry:
                    {
                        if (LornedexWrapperAPI.PPCast_Sender_FlipCancelConnection() == 0)
                        {
                            ResumeScanning();
                        }
                        break;
                    }
                case CShare.Model.LornedexConstants.PopDialog.IpEntry:
                    GRD_Loading.Visibility = System.Windows.Visibility.Collapsed;
                    break;
            }
            DialogSelected = CShare.Model.LornedexConstants.PopDialog.None;
            if (PromptDialogWindow_Obj != null)
            {
                PromptDialogWindow_Obj = null;
            }
        }

        /// <summary>
        /// Switches the main window to the View page and turns on preview capture. The full-screen
        /// window is shown with the incoming-stream controls when an AirPlay or incoming stream id
        /// is set; both use -1 for none. Otherwise the full-screen window is hidden.
        /// </summary>
        private void MenuBar_Usercontrol_EntLive(object sender, EventArgs e)
        {
            Log.Info("MenuBar_Usercontrol_EntLive Begins... ");
            ToolbarPage = CShare.Model.LornedexConstants.Page.View;
            this.CollapseAllGrid();
            ResetQuickMenuIconsOpacity();
            GRD_Streams.Visibility = System.Windows.Visibility.Visible;
            ShowOrHideRxAudio(Visibility.Collapsed);
            LornedexWrapperAPI.PPCast_SetPreviewCapture(1);
            SetStreamingWindowMargin();
            if ((AirPlayStreamId > -1) || (IncomingPlayingStreamId > -1))
            {
                // All toolbar groups are collapsed first, so only the incoming-stream controls end
                // up visible.
                HideToolbarGrids();
                FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_IncomingStreamControls.Visibility = System.Windows.Visibility.Visible;
                if (FullScreenWindow.GetFullScreenWindowInstance().IsVisible == false)
                {
                    FullScreenWindow.GetFullScreenWindowInstance().Show();
                    FullScreenWindow.GetFullScreenWindowInstance().Opacity = 1;
                }
                if ((IncomingPlayingSenderInfoObj != null) && (IncomingPlayingSenderInfoObj.IsVisible == false))
                {
                    IncomingPlayingSenderInfoObj.Show();
                    IncomingPlayingSenderInfoObj.Opacity = 1;
                }
            }
            else
            {
                HideFullscreenWindow();
            }
            // Marks the View entry in the menu bar as selected and moves the polyline pointer
            // under it.
            MenuBar_Usercontrol.GRD_ViewOpacity.Opacity = LornedexConstants.HomePage_SharePlus_Clickedopacity;
            MenuBar_Usercontrol.Ln_View.Visibility = Visibility.Visible;
            SetPolylinePosition(ref MenuBar_Usercontrol.GRD_View);
            Log.Info("MenuBar_Usercontrol_EntLive Ends... ");

        }

        /// <summary>
        /// Collapses the shared-stream, incoming-stream and whiteboard control groups on the single
        /// full-screen window instance.
        /// </summary>
        internal void HideToolbarGrids()
        {
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_SharedStreamControls.Visibility = System.Windows.Visibility.Collapsed;
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_IncomingStreamControls.Visibility = System.Windows.Visibility.Collapsed;
            FullScreenWindow.GetFullScreenWindowInstance().UC_FullscreenToolbar.GRD_WhiteBoardControls.Visibility = System.Windows.Visibility.Collapsed;
        }
        
        /// <summary>
        /// Appends a tile for an available incoming stream. Titles longer than six characters are
        /// cut to six plus "..", so "Presentation" becomes "Presen..". The full title is kept as
        /// the tooltip.
        /// </summary>
        private void LoadIncomingStreamList(LornedexStructure.C_AvailStreamInfo AvStreams)
        {
            string _SenderWindowTitle = AvStreams.SenderInfo;
            string _TrimmedSenderWindowTitle = _SenderWindowTitle;
            if (_TrimmedSenderWindowTitle.Length > 6)
            {
                _TrimmedSenderWindowTitle = _TrimmedSenderWindowTitle.Substring(0, 6);
                _TrimmedSenderWindowTitle += "..";
            }
            BitmapImage Thumbnail = new BitmapImage(new Uri("Images/no_preview.png", UriKind.Relative));
            BitmapImage AirplayThumbnail = new BitmapImage(new Uri("ImageAssets/airplay_small1.png", UriKind.Relative));
            // WindowTitleFirstChar needs a non-empty SenderInfo. The tile is highlighted when its
            // stream is the one playing, uses the AirPlay thumbnail when IsPseudoType is not 0,
            // and shows the first display icon for display id 0 and the second for any other id.
            _IncomeStreamItems.Add(new IncomingStreamItem()
            {
                IncomingStreamThumbnailWidth = IncomingStreamThumbnailWidth,
                IncomingStreamThumbnailHeight = IncomingStreamThumbnailHeight,
                IncomingStreamMargin = IncomingstreamMargin,
                GRD_IncomingstreamProfileHeight = IncomingstreamProfileHeight,
                FirstCharBorderCornerRadius = new CornerRadius(CalculateWidth(30)),
                FirstCharBorderWidth = IncomingStreamProfilePicWidth,
                WindowTitleFontSize = IncomingStreamWindowTitleFontSize,
                WindowTitleMargin = IncomingStreamWindowTitleMargin,

                StreamID = AvStreams.nStreamId,
                WindowTitle = _TrimmedSenderWindowTitle,
                WindowTitleFirstChar = _TrimmedSenderWindowTitle.Substring(0, 1),
                WindowTitleTooltip = _SenderWindowTitle,
                ImageThumbnail = (AvStreams.IsPseudoType == 0) ? Thumbnail : AirplayThumbnail,
                StatusHighlight = (IncomingPlayingStreamId == AvStreams.nStreamId) ? new SolidColorBrush { Color = Colors.White } : new SolidColorBrush { Color = Colors.Transparent },
                StreamStatus = AvStreams.streamStatus,
                DisplayID = AvStreams.nDisplayId,
                DisplayThumbnailWidth = IncomingStreamDisplayThumbnailWidth,
                DisplayThumbnailHeight = IncomingStreamDisplayThumbnailHeight,
                DisplayThumbnail = (AvStreams.nDisplayId == 0) ? (new BitmapImage(new Uri("ImageAssets/display1_onthumbnail_small.png", UriKind.Relative))) : new BitmapImage(new Uri("ImageAssets/display2_onthumbnail_small.png", UriKind.Relative)),
                SenderNameFontSize = Font_Size(22),
                IsPseudoType=AvStreams.IsPseudoType
            });
        }

        /// <summary>
        /// The first call only sets IsIncomingStreamSpotlighted and returns, leaving the button as
        /// it is. Later calls scan the spotlighted id of each receiver display. A match disables
        /// the button and stops the loop, and each earlier non-match enables it first. Example: ids
        /// [5, 7] with StreamId 7 enable, then disable, so the button ends disabled; StreamId 9
        /// leaves it enabled. With no displays, nothing changes.
        /// </summary>
        private void SetViewPageSpotlightStatus(int StreamId)
        {
            if (!IsIncomingStreamSpotlighted)
            {
                IsIncomingStreamSpotlighted = true;
                return;
            }
            if (DisplayProperties_Obj.ReceiverDisplayCount > 0)
            {
                for (int i = 0; i < DisplayProperties_Obj.ReceiverDisplayCount; i++)
                {
                    if (StreamId == DisplayProperties_Obj.SpotLightedStreamId[i])
                    {
                        EnableViewPageSpotLightButton(false);
                        break;
                    }
                    else
                    {
                        EnableViewPageSpotLightButton(true);
                    }
                }
            }
        }
        #endregion
    }
}
