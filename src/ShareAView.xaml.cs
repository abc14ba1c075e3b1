/*
 * Code-behind for the main window's receiver popups. A receiver-button click picks the next step
 * from the receiver's type and version status: connect at once, offer a software update, or open
 * the connect-via-IP popup. The update popup builds its download and release-notes URLs from a
 * local XML config file. The error popup can offer to forget a stored IP. Hover handlers swap
 * button templates, and one method switches the attendee list between host and non-host layouts.
 * The methods share state on the window: RxIdentifyButton (the clicked receiver button, used for
 * placement and data lookup), _ResolvedPeerSoftwareUpdateObj (a resolved static receiver waiting
 * on an update decision) and four "performing" flags that decide whether a receiver shadow is
 * restored.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using CShare.Model;

namespace CShare
{
	public partial class MainMenu : Window, INotifyPropertyChanged, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
	{
		private bool ValidateIpAddress(string _Ip)
		{
			Regex _RegEx = new Regex(@"^(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])$", RegexOptions.IgnoreCase);
			return _RegEx.IsMatch(_Ip);
		}

		/// <summary>
		/// Returns the PIN row of the connect-via-IP popup to its empty state: label margin and
		/// font size back to normal, text cleared, focus placed in the PIN box and the PIN submit
		/// button given the disabled template.
		/// </summary>
		private void ResetConnectViaIP_PinField()
		{
			this.LBL_Pin_ConnectViaIp.Margin = new Thickness(15.0, 15.0, 0.0, 10.0);
			this.LBL_Pin_ConnectViaIp.FontSize = this.RxPinPopup_Lbl_Pin_Normal_FontSize;
			this.TXT_PIN_ConnectViaIp.Clear();
			this.TXT_PIN_ConnectViaIp.Focus();
			this.CMD_PIN_Submit_ConnectViaIp.Template = (ControlTemplate)this.Resources["Template_CMD_SubmitDisable"];
		}

		/// <summary>
		/// Returns the connect-via-IP popup to its IP-entry step: the PIN box is disabled, its
		/// submit button hidden and the IP submit button shown. With PartialReset the typed IP is
		/// kept, focus moves back to it from the PIN box that ResetConnectViaIP_PinField just
		/// focused, and the IP submit button gets the enabled template. Otherwise the IP text and
		/// label are reset too and the IP submit button is disabled both by IsEnabled and by
		/// template.
		/// </summary>
		private void ResetConnectViaIP_Popup(bool PartialReset = false)
		{
			this.ResetConnectViaIP_PinField();
			this.TXT_PIN_ConnectViaIp.IsEnabled = false;
			this.CMD_PIN_Submit_ConnectViaIp.Visibility = Visibility.Hidden;
			this.CMD_IP_Submit_ConnectViaIp.Visibility = Visibility.Visible;
			if (PartialReset)
			{
				this.TXT_Ip_ConnectViaIp.Focus();
				this.CMD_IP_Submit_ConnectViaIp.Template = (ControlTemplate)this.Resources["Template_CMD_SubmitEnable"];
			}
			else
			{
				this.LBL_IP_ConnectViaIp.Margin = new Thickness(15.0, 15.0, 0.0, 10.0);
				this.LBL_IP_ConnectViaIp.FontSize = this.RxPinPopup_Lbl_Pin_Normal_FontSize;
				this.TXT_Ip_ConnectViaIp.Clear();
				this.CMD_IP_Submit_ConnectViaIp.IsEnabled = false;
				this.CMD_IP_Submit_ConnectViaIp.Template = (ControlTemplate)this.Resources["Template_CMD_SubmitDisable"];
			}
		}

		/// <summary>
		/// Builds the update download URL and passes it to DownloadUpdates. When
		/// PopulateAvailableNetworkIfaces reports no interfaces, only a toast is shown. Any
		/// exception, including a missing config file or a missing DownloadURL node (whose
		/// InnerText is then read on null), is logged. It is then reported in an invalid-URL
		/// message box, and the loading mask is hidden.
		/// </summary>
		private void ShowDownloadUpdates(string IPAddress)
		{
			try
			{
				NetworkConfigurationManager _objNetworkConfigurationManager = this.PopulateAvailableNetworkIfaces();
				if (_objNetworkConfigurationManager._NetworkInterface.Length < 1)
				{
					this.SetToastMsg(LanguageSupport.CollaborateShare.Software_Update_TimeoutContent);
				}
				else
				{
					string _UpdatePath = string.Empty;
					string UrlScheme = "http://";
					// The path is a plain string concatenation, so BaseDirectory must already end
					// with a directory separator for the file to be found.
					string _Path = CShare.Model.LornedexConstants.BaseDirectory + "Collaborate_Debug_Config.xml";
					XmlDocument _xmlDoc = new XmlDocument();
					_xmlDoc.Load(_Path);
					XmlNode _node = _xmlDoc.SelectSingleNode("Collaborate/DownloadURL");
					XmlNode _ppServerNode = _xmlDoc.SelectSingleNode("Collaborate/PPServer");
					if (_ppServerNode == null || string.IsNullOrEmpty(_ppServerNode.InnerText))
					{
						_UpdatePath = UrlScheme + IPAddress + _node.InnerText;
					}
					else
					{
						_UpdatePath = UrlScheme + _ppServerNode.InnerText + _node.InnerText;
					}
					this.DownloadUpdates(_UpdatePath);
				}
			}
			catch (Exception ex)
			{
				Log.Fatal(ex.ToString());
				MessageBox.Show(this, LanguageSupport.CollaborateShare.InvalidURLDescription, LanguageSupport.CollaborateShare.InvalidURLTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
				this.GRD_LoadingMasked.Visibility = Visibility.Hidden;
			}
		}

		/// <summary>
		/// Prefers the IP bound to the clicked receiver button. When that item has no IP, it falls
		/// back to the peer stored by StaticReceiverConnectionRequestOnPeerResolved. The update
		/// popup closes either way, but nothing at all happens when no receiver button has been
		/// clicked.
		/// </summary>
		private void CMD_UpdateNow_Click(object sender, RoutedEventArgs e)
		{
			if (this.RxIdentifyButton != null)
			{
				ReceiverItem receiverItem = this.RxIdentifyButton.DataContext as ReceiverItem;
				if (receiverItem != null && !string.IsNullOrEmpty(receiverItem.IpAddress))
				{
					this.ShowDownloadUpdates(receiverItem.IpAddress);
				}
				else
				{
					if (this._ResolvedPeerSoftwareUpdateObj != null)
					{
						this.ShowDownloadUpdates(this._ResolvedPeerSoftwareUpdateObj.IpAddress);
						// Clearing the stored peer makes it usable for one update or skip only.
						this._ResolvedPeerSoftwareUpdateObj = null;
					}
				}
				this.Popup_SoftwareUpdate.IsOpen = false;
			}
		}

		/// <summary>
		/// Skipping continues the connection that the update prompt interrupted. A stored resolved
		/// peer goes through PromptDialogSubmit in IP-entry mode with its network config ID.
		/// Otherwise the receiver bound to the clicked button is connected with its pointer-device
		/// and access-control settings.
		/// </summary>
		private void CMD_SkipUpdate_Click(object sender, RoutedEventArgs e)
		{
			if (this.RxIdentifyButton != null)
			{
				this.DialogState = CShare.Model.LornedexConstants.PopDialog.PinEntry;
				// Set before the popup closes so the Closed handler's IsShadowToBeShown check sees
				// an operation in progress and leaves the receiver shadow hidden. The Closed
				// handler clears the flag again after that check.
				this.IsSoftwareUpdatePerforming = true;
				this.Popup_SoftwareUpdate.IsOpen = false;
				if (this._ResolvedPeerSoftwareUpdateObj != null)
				{
					this.PromptDialogSubmit(CShare.Model.LornedexConstants.PopDialog.IpEntry, this._ResolvedPeerSoftwareUpdateObj.IpAddress, 0, this._ResolvedPeerSoftwareUpdateObj.nNWConfigID);
					this._ResolvedPeerSoftwareUpdateObj = null;
				}
				else
				{
					ReceiverItem receiverItem = this.RxIdentifyButton.DataContext as ReceiverItem;
					this.ConnectToDevice(receiverItem.PointerDevicesParam, receiverItem.FlipAccessControlMode);
				}
			}
		}

		/// <summary>
		/// On opening, collapses the release-notes details, removes the shadow for this popup and
		/// places the pointer triangle against the clicked button. It then clears
		/// IsSoftwareUpdatePerforming so that only a later Skip sets it.
		/// </summary>
		private void Popup_SoftwareUpdate_Opened(object sender, EventArgs e)
		{
			this.ResetSoftwareUpdatePopup();
			this.RemoveShadowForRx(LornedexHeader.eRxPopup.SoftwareUpdate);
			this.FinalizeTrianglePosition("Popup_SoftwareUpdate_PolyTriangle", "Popup_SoftwareUpdate_PolyInverseTriangle", "SoftwareUpdatePopup_RightPolyTriangle", "SoftwareUpdatePopup_LeftPolyTriangle", "ST_SoftwareUpdateParentContainer", ref this.Popup_SoftwareUpdate, ref this.RxIdentifyButton);
			this.IsSoftwareUpdatePerforming = false;
		}

		private void Popup_SoftwareUpdate_Closed(object sender, EventArgs e)
		{
			// Cleared before the shadow check so a leftover connect-via-IP state cannot keep the
			// shadow hidden. Only the PIN, update and error flags still decide it.
			this.IsConnectViaIpPopupPerforming = false;
			if (this.IsShadowToBeShown())
			{
				this.ShowShadowForRx(LornedexHeader.eRxPopup.SoftwareUpdate);
			}
			this.IsSoftwareUpdatePerforming = false;
			this.IsLookingForConnection = false;
			this.ResetConnectViaIP_Popup(false);
		}

		/// <summary>
		/// True only when none of the four popup-performing flags is set, which means no popup
		/// still needs the receiver shadow removed.
		/// </summary>
		private bool IsShadowToBeShown()
		{
			return !this.IsConnectViaIpPopupPerforming && !this.IsPinPopupPerforming && !this.IsSoftwareUpdatePerforming && !this.IsErrorPopupPerforming;
		}

		/// <summary>
		/// Full reset used after the error popup: clears the connection-search flag, resets the
		/// PIN, update and connect-via-IP popups (the last fully), and closes the leave- and
		/// end-meeting popups.
		/// </summary>
		private void ResetAllPopup()
		{
			this.IsLookingForConnection = false;
			this.ResetPinPopup();
			this.ResetSoftwareUpdatePopup();
			this.ResetConnectViaIP_Popup(false);
			this.Popup_LeaveMeeting.IsOpen = false;
			this.Popup_EndMeeting.IsOpen = false;
		}

		/// <summary>
		/// Puts the update popup back in its collapsed form: notes scrolled to the top, details
		/// panel hidden and the toggle button's text set back to the show-details string.
		/// </summary>
		private void ResetSoftwareUpdatePopup()
		{
			this.SV_ReleaseNotesContent.ScrollToTop();
			this.ST_Details.Visibility = Visibility.Hidden;
			this.CMD_ShowDetails.Content = LanguageSupport.CollaborateShare.Software_Update_Show_details;
		}

		/// <summary>
		/// Runs under ReceiverListLock. It clears shadows, the previously clicked receiver and any
		/// pending connection before remembering the sender as RxIdentifyButton, which later
		/// handlers use for popup placement and receiver lookup. With a null DataContext only those
		/// resets happen. Exceptions inside the try, including those from the update popup path,
		/// are logged and not rethrown.
		/// </summary>
		private void CMD_RxIdentifyButton_Click(object sender, RoutedEventArgs e)
		{
			lock (this.ReceiverListLock)
			{
				this.RemoveAllShadows();
				this.ResetClickedRx();
				this.CancelConnection();
				Button button = sender as Button;
				this.RxIdentifyButton = button;
				object dataContext = button.DataContext;
				ReceiverItem receiverItem = dataContext as ReceiverItem;
				if (dataContext != null)
				{
					try
					{
						Log.Info("Method:txtPOPUP Begins...");
						// With an empty IPAndIFaceTypeMap a toast reports that no network
						// interface was found. The loading grid is hidden and the receiver is not
						// marked as clicked.
						if (this._NetworkConfigurationManagerObj.IPAndIFaceTypeMap.Count < 1)
						{
							this.SetToastMsg(LanguageSupport.CollaborateShare.Network_Interface_Not_Found);
							this.GRD_Loading.Visibility = Visibility.Hidden;
						}
						else
						{
							receiverItem.IsClicked = true;
							// Only these three receiver types have a branch. Any other type just
							// leaves the item marked as clicked.
							switch (receiverItem.ReceiverTypeProperty)
							{
								// VersionInfo picks the path. NotRequired resets the PIN popup and
								// connects directly in PIN-entry state. Possible opens the update
								// popup as optional, and Required opens it as mandatory. The two
								// invalid-version values hide the loading grid and show their
								// toast, and any other value only hides the loading grid.
								case LornedexHeader.ReceiverType.LIVE:
									{
										LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate versionInfo = receiverItem.VersionInfo;
										if (versionInfo != LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_NotRequired)
										{
											if (versionInfo != LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_Possible)
											{
												if (versionInfo != LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_Required)
												{
													if (versionInfo != LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_InvalidVersionSender)
													{
														if (versionInfo != LornedexHeader.ePP_PPCast_ConsolidatedVersionUpdate.kPP_PPCast_VersionUpdate_InvalidVersionReceiver)
														{
															this.GRD_Loading.Visibility = Visibility.Hidden;
														}
														else
														{
															this.GRD_Loading.Visibility = Visibility.Hidden;
															this.SetToastMsg(LanguageSupport.CollaborateShare.InvalidVersionNumberReceiver);
														}
													}
													else
													{
														this.GRD_Loading.Visibility = Visibility.Hidden;
														this.SetToastMsg(LanguageSupport.CollaborateShare.InvalidVersionNumberSender);
													}
												}
												else
												{
													this.ShowUpdateAvailablePopup(true, receiverItem.IpAddress);
												}
											}
											else
											{
												this.ShowUpdateAvailablePopup(false, receiverItem.IpAddress);
											}
										}
										else
										{
											this.DialogState = CShare.Model.LornedexConstants.PopDialog.PinEntry;
											this.ResetPinPopup();
											this.ConnectToDevice(receiverItem.PointerDevicesParam, receiverItem.FlipAccessControlMode);
										}
										break;
									}
								// Shows the wait overlay and builds a fresh set of connection
								// requests, each aimed at this receiver's IP as STATIC.
								// GetDefaultNwConfigID_ConnectionRequestObj then looks for a
								// network config. NOT_CONFIGURED hides the overlay and cleans the
								// requests up; any other ID continues through PromptDialogSubmit
								// in IP-entry mode.
								case LornedexHeader.ReceiverType.STATIC:
									{
										this.GRD_Loading.Visibility = Visibility.Visible;
										this.lblLoadingText.Text = LanguageSupport.CollaborateShare.Please_Wait;
										this.DialogState = CShare.Model.LornedexConstants.PopDialog.PinEntry;
										this.Array_RxConnectionRequest = this.CreateRxConnectionRequestInstance();
										string IP_Address = receiverItem.IpAddress;
										foreach (RxConnectionRequest current in this.Array_RxConnectionRequest)
										{
											current.IpAddressToConnect = IP_Address;
											current.eReceiverType = LornedexHeader.ReceiverType.STATIC;
										}
										uint NwConfigId = this.GetDefaultNwConfigID_ConnectionRequestObj(ref this.Array_RxConnectionRequest);
										if (NwConfigId != CShare.Model.LornedexConstants.NOT_CONFIGURED)
										{
											this.PromptDialogSubmit(CShare.Model.LornedexConstants.PopDialog.IpEntry, IP_Address, 1, NwConfigId);
										}
										else
										{
											this.GRD_Loading.Visibility = Visibility.Hidden;
											this.CleanRxConnectionRequestInstance(ref this.Array_RxConnectionRequest);
										}
										break;
									}
								// Opens the connect-via-IP popup under the clicked button with
								// only the IP row visible, since the PIN row is hidden and the
								// container shrunk.
								case LornedexHeader.ReceiverType.CONNECT_VIA_IP:
									{
										this.DialogState = CShare.Model.LornedexConstants.PopDialog.IpEntry;
										this.Popup_ConnectViaIP.PlacementTarget = this.RxIdentifyButton;
										this.Popup_ConnectViaIP.IsOpen = true;
										this.Hide_GRD_Pin_ConnectViaIp();
										break;
									}
							}
						}
						Log.Info("Method:txtPOPUP() Ends...");
					}
					catch (Exception ex)
					{
						Log.Fatal("Method:txtPOPUP() Exception: ", ex);
					}
				}
			}
		}

		/// <summary>
		/// The container height drops to 120 here and rises to 180 in Show_GRD_Pin_ConnectViaIp, a
		/// 60-unit difference that makes room for the PIN row.
		/// </summary>
		private void Hide_GRD_Pin_ConnectViaIp()
		{
			this.GRD_Pin_ConnectViaIp.Visibility = Visibility.Hidden;
			this.GRD_RxConnectViaIp_Container.Height = 120.0;
		}

		private void Show_GRD_Pin_ConnectViaIp()
		{
			this.GRD_Pin_ConnectViaIp.Visibility = Visibility.Visible;
			this.GRD_RxConnectViaIp_Container.Height = 180.0;
		}

		/// <summary>
		/// Remembers a resolved static receiver's address and network config ID.
		/// CMD_UpdateNow_Click and CMD_SkipUpdate_Click read it and set it back to null after one
		/// use.
		/// </summary>
		private void StaticReceiverConnectionRequestOnPeerResolved(string _IpAddress, uint _nNWConfigID)
		{
			this._ResolvedPeerSoftwareUpdateObj = new ResolvedPeerSoftwareUpdate();
			this._ResolvedPeerSoftwareUpdateObj.IpAddress = _IpAddress;
			this._ResolvedPeerSoftwareUpdateObj.nNWConfigID = _nNWConfigID;
		}

		/// <summary>
		/// Opening the popup raises its Opened handler, which resets the details view. The
		/// mandatory or optional layout is then applied and the release-notes request started.
		/// </summary>
		private void ShowUpdateAvailablePopup(bool IsMandatoryUpdate, string IP_Address)
		{
			this.GRD_Loading.Visibility = Visibility.Hidden;
			this.Popup_SoftwareUpdate.PlacementTarget = this.RxIdentifyButton;
			this.Popup_SoftwareUpdate.IsOpen = true;
			this.ShowUpdateOption(IsMandatoryUpdate);
			this.ShowUpdateFeatures(IP_Address);
		}

		/// <summary>
		/// Focuses Update Now in both modes. Mandatory hides Skip, moves the details button to
		/// column 1 and sizes the container from CalculateHeight(190). Optional shows Skip, keeps
		/// the details button in column 0 and uses CalculateHeight(140).
		/// </summary>
		private void ShowUpdateOption(bool IsMandatory)
		{
			this.CMD_UpdateNow.Focus();
			if (IsMandatory)
			{
				this.ST_Mandatory.Visibility = Visibility.Visible;
				this.ST_Optional.Visibility = Visibility.Hidden;
				this.CMD_SkipUpdate.Visibility = Visibility.Hidden;
				Grid.SetColumn(this.CMD_ShowDetails, 1);
				this.CMD_ShowDetails.Margin = new Thickness(0.0, 0.0, 5.0, 0.0);
				this.GRD_SoftwareUpdate_Popup_Container.Height = this.CalculateHeight(190.0);
			}
			else
			{
				this.ST_Mandatory.Visibility = Visibility.Hidden;
				this.ST_Optional.Visibility = Visibility.Visible;
				this.CMD_SkipUpdate.Visibility = Visibility.Visible;
				this.GRD_SoftwareUpdate_Popup_Container.Height = this.CalculateHeight(140.0);
				Grid.SetColumn(this.CMD_ShowDetails, 0);
				this.CMD_ShowDetails.Margin = new Thickness(10.0, 0.0, 0.0, 0.0);
			}
		}

		/// <summary>
		/// Fetches the release notes asynchronously into Txt_UpdateFeatureDetails. The URL is built
		/// the same way as the download URL but from the ReleaseNotesURL node. Loading the config,
		/// a missing node or an invalid Uri throws here outside any try, and goes to the caller; in
		/// the click handler above it is logged.
		/// </summary>
		private void ShowUpdateFeatures(string IP_Address)
		{
			string release_notes_URL = string.Empty;
			string UrlScheme = "http://";
			string FileName = "Collaborate_Debug_Config.xml";
			string path = CShare.Model.LornedexConstants.BaseDirectory + FileName;
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(path);
			XmlNode _node = xmlDoc.SelectSingleNode("Collaborate/ReleaseNotesURL");
			XmlNode _ppServerNode = xmlDoc.SelectSingleNode("Collaborate/PPServer");
			if (_ppServerNode == null || string.IsNullOrEmpty(_ppServerNode.InnerText))
			{
				release_notes_URL = UrlScheme + IP_Address + _node.InnerText;
			}
			else
			{
				release_notes_URL = UrlScheme + _ppServerNode.InnerText + _node.InnerText;
			}
			WebClient client = new WebClient();
			Uri uri = new Uri(release_notes_URL);
			client.OpenReadAsync(uri);
			// Reading e.Result throws when the request failed, with the network error as its inner
			// exception. The catch centres the text and shows that inner message, or the localized
			// error when there is none. The client is disposed on both paths.
			client.OpenReadCompleted += delegate (object s, OpenReadCompletedEventArgs e)
			{
				try
				{
					if (e.Result != null)
					{
						StreamReader str = new StreamReader(e.Result);
						this.Txt_UpdateFeatureDetails.Text = str.ReadToEnd();
						str.Close();
						str.Dispose();
						str = null;
					}
				}
				catch (System.Exception ex)
				{
					this.Txt_UpdateFeatureDetails.VerticalAlignment = VerticalAlignment.Center;
					this.Txt_UpdateFeatureDetails.HorizontalAlignment = HorizontalAlignment.Center;
					if (ex.InnerException != null)
					{
						this.Txt_UpdateFeatureDetails.Text = ex.InnerException.Message;
					}
					else
					{
						this.Txt_UpdateFeatureDetails.Text = LanguageSupport.CollaborateShare.SoftwareUpdates_ShowUpdateFeatures_Error;
					}
				}
				client.Dispose();
				client = null;
			};
		}

		/// <summary>
		/// Fills in the two error titles. With ShowButtons it remembers the IP to forget, shows the
		/// Yes/No row and sizes the container from CalculateHeight(180). Without buttons it uses
		/// 160 and hides the row. Nothing is shown when no receiver button has been clicked,
		/// because the popup is anchored to it.
		/// </summary>
		private void ShowErrorPopup(string Title1, string Title2, bool ShowButtons, string _IpAddressToDelete)
		{
			if (this.RxIdentifyButton != null)
			{
				this.lblErrorTitle1.Text = Title1;
				this.lblErrorTitle2.Text = Title2;
				if (ShowButtons)
				{
					this.IpAddressToDelete = _IpAddressToDelete;
					this.GRD_ErrorButtons.Visibility = Visibility.Visible;
					this.GRD_Popup_Error_Container.Height = this.CalculateHeight(180.0);
				}
				else
				{
					this.GRD_Popup_Error_Container.Height = this.CalculateHeight(160.0);
					this.GRD_ErrorButtons.Visibility = Visibility.Hidden;
				}
				this.Popup_Error.PlacementTarget = this.RxIdentifyButton;
				this.Popup_Error.IsOpen = true;
			}
		}

		/// <summary>
		/// Forgets the address saved by ShowErrorPopup and closes the popup, whose Closed handler
		/// then empties IpAddressToDelete.
		/// </summary>
		private void CMD_ForgetYes_Click(object sender, RoutedEventArgs e)
		{
			this.RemovePersistedIpAddress(this.IpAddressToDelete);
			this.Popup_Error.IsOpen = false;
		}

		private void CMD_ForgetNo_Click(object sender, RoutedEventArgs e)
		{
			this.Popup_Error.IsOpen = false;
		}

		private void Popup_Error_Opened(object sender, EventArgs e)
		{
			// Set first so any shadow check made while the PIN and connect-via-IP popups close
			// beneath it sees an error in progress.
			this.IsErrorPopupPerforming = true;
			this.ClosePinPopup();
			this.CloseConnectViaIp();
			this.RemoveShadowForRx(LornedexHeader.eRxPopup.Error);
			this.FinalizeTrianglePosition("Popup_Error_PolyTriangle", "Popup_Error_PolyInverseTriangle", "ErrorPopup_RightPolyTriangle", "ErrorPopup_LeftPolyTriangle", "ST_Popup_ErrorParentContainer", ref this.Popup_Error, ref this.RxIdentifyButton);
			// With the Yes/No row visible the focus helper is made non-focusable and Yes takes
			// focus. Otherwise the helper itself takes focus.
			if (this.GRD_ErrorButtons.Visibility == Visibility.Visible)
			{
				this.CMD_FocusHelper.Focusable = false;
				this.CMD_ForgetYes.Focus();
			}
			else
			{
				this.CMD_FocusHelper.Focusable = true;
				this.CMD_FocusHelper.Focus();
			}
		}

		/// <summary>
		/// Restores the shadow for the error popup, then resets every popup and performing flag and
		/// forgets the pending IP.
		/// </summary>
		private void Popup_Error_Closed(object sender, EventArgs e)
		{
			this.ShowShadowForRx(LornedexHeader.eRxPopup.Error);
			this.ResetAllPopup();
			this.ResetPerformingFlags();
			this.IpAddressToDelete = string.Empty;
		}

		/// <summary>
		/// Runs the same teardown as opening and closing the error popup without showing it. The
		/// error flag is raised before the other popups close, the shadow is restored with
		/// eRxPopup.None, and all popups and flags are reset.
		/// </summary>
		internal void ResetPopup_ShowErrorWindow()
		{
			this.IsErrorPopupPerforming = true;
			this.ClosePinPopup();
			this.CloseConnectViaIp();
			this.ShowShadowForRx(LornedexHeader.eRxPopup.None);
			this.ResetAllPopup();
			this.ResetPerformingFlags();
			this.IpAddressToDelete = string.Empty;
		}

		/// <summary>
		/// Picks the share-page popup's arrow by comparing screen Y of the selected item button and
		/// the popup container's top-left corner. A button above the container shows PolyTriangle,
		/// and a button below shows the inverse triangle. Equal Y leaves both as they were, and
		/// with no selected button the popup closes itself.
		/// </summary>
		private void Popup_SharePage_Opened(object sender, EventArgs e)
		{
			if (this.IdentifySharePageSelectedItemButton != null)
			{
				System.Windows.Shapes.Polygon SharePagePopup_PolyTriangle = this.SharePagePopup_PolyTriangle;
				System.Windows.Shapes.Polygon SharePagePopup_PolyInverseTriangle = this.SharePagePopup_PolyInverseTriangle;
				StackPanel ST_parentContainer = this.ST_PopupSharePageParentContainer;
				Point RelativeRxButtonLocation = this.IdentifySharePageSelectedItemButton.PointToScreen(new Point(0.0, 0.0));
				Point RelativeSharePageParentContainerLocation = ST_parentContainer.PointToScreen(new Point(0.0, 0.0));
				if (RelativeRxButtonLocation.Y < RelativeSharePageParentContainerLocation.Y)
				{
					SharePagePopup_PolyTriangle.Visibility = Visibility.Visible;
					SharePagePopup_PolyInverseTriangle.Visibility = Visibility.Hidden;
				}
				else
				{
					if (RelativeRxButtonLocation.Y > RelativeSharePageParentContainerLocation.Y)
					{
						SharePagePopup_PolyTriangle.Visibility = Visibility.Hidden;
						SharePagePopup_PolyInverseTriangle.Visibility = Visibility.Visible;
					}
				}
			}
			else
			{
				this.Popup_SharePage.IsOpen = false;
			}
		}

		/// <summary>
		/// Swaps the button template to the "...Enter" resource chosen by its Tag, and any Tag not
		/// listed leaves the button unchanged. The three display buttons also rename their Tag, for
		/// example "CMD_OnlyOneDisplay" to "CMD_OnlyOneDisplayEnter", and
		/// GenericMouseLeaveProcesser matches on that renamed Tag to restore them. A sender that is
		/// not a Button, or a null Tag, throws.
		/// </summary>
		internal void GenericMouseEnterProcesser(object sender, System.Windows.Input.MouseEventArgs e)
		{
			string CommandButtonName = (sender as Button).Tag.ToString();
			switch (CommandButtonName)
			{
				case "CMD_PauseItem":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_PauseItemEnter"];
					break;
				case "CMD_ResumeItem":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_ResumeItemEnter"];
					break;
				case "CMD_StopItem":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_StopItemEnter"];
					break;
				case "CMD_FullView":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_FullViewEnter"];
					break;
				case "CMD_CompactView":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_CompactViewEnter"];
					break;
				case "CMD_StreamNotSpotlighted":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_StreamNotSpotlightedEnter"];
					break;
				case "CMD_StreamSpotlighted":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_StreamSpotlightedEnter"];
					break;
				case "CMD_OnlyOneDisplay":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_OnlyOneDisplayEnter"];
					((Button)sender).Tag = "CMD_OnlyOneDisplayEnter";
					break;
				case "CMD_DisplayOneWithoutArrow":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_DisplayOneWithoutArrowEnter"];
					((Button)sender).Tag = "CMD_DisplayOneWithoutArrowEnter";
					break;
				case "CMD_DisplayTwoWithoutArrow":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_DisplayTwoWithoutArrowEnter"];
					((Button)sender).Tag = "CMD_DisplayTwoWithoutArrowEnter";
					break;
				// Audio tags map to the oppositely named template, for example Tag "MuteRxAudio"
				// gets "CMD_MainUnMuteRxAudioEnter". Display one and display two share the same
				// CMD_MuteRxAudioEnter and CMD_UnMuteRxAudioEnter resources.
				case "MuteRxAudio":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_MainUnMuteRxAudioEnter"];
					break;
				case "UnMuteRxAudio":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_MainMuteRxAudioEnter"];
					break;
				case "CMD_ViewPageFullScreen":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_ViewPageFullScreenEnter"];
					break;
				case "CMD_ViewPageNormalScreen":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_ViewPageNormalScreenEnter"];
					break;
				case "CMD_Mosaic":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_MosaicEnter"];
					break;
				case "CMD_LayoutFullScreen":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_LayoutFullScreenEnter"];
					break;
				case "CMD_ProjectionPreview":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_ProjectionPreviewEnter"];
					break;
				case "UnMuteDisplayOneRxAudio":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_MuteRxAudioEnter"];
					break;
				case "MuteDisplayOneRxAudio":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_UnMuteRxAudioEnter"];
					break;
				case "UnMuteDisplayTwoRxAudio":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_MuteRxAudioEnter"];
					break;
				case "MuteDisplayTwoRxAudio":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_UnMuteRxAudioEnter"];
					break;
			}
		}

		/// <summary>
		/// Mirrors GenericMouseEnterProcesser by restoring the base template for the same Tag. The
		/// three display buttons only react to their Enter-suffixed Tag, so a leave without a prior
		/// enter leaves them untouched, and restoring their Tag readies them for the next enter.
		/// </summary>
		internal void GenericMouseLeaveProcesser(object sender, System.Windows.Input.MouseEventArgs e)
		{
			string CommandButtonName = (sender as Button).Tag.ToString();
			switch (CommandButtonName)
			{
				case "CMD_PauseItem":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_PauseItem"];
					break;
				case "CMD_ResumeItem":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_ResumeItem"];
					break;
				case "CMD_StopItem":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_StopItem"];
					break;
				case "CMD_FullView":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_FullView"];
					break;
				case "CMD_CompactView":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_CompactView"];
					break;
				case "CMD_StreamSpotlighted":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_StreamSpotlighted"];
					break;
				case "CMD_StreamNotSpotlighted":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_StreamNotSpotlighted"];
					break;
				case "CMD_OnlyOneDisplayEnter":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_OnlyOneDisplay"];
					((Button)sender).Tag = "CMD_OnlyOneDisplay";
					break;
				case "CMD_DisplayOneWithoutArrowEnter":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_DisplayOneWithoutArrow"];
					((Button)sender).Tag = "CMD_DisplayOneWithoutArrow";
					break;
				case "CMD_DisplayTwoWithoutArrowEnter":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_DisplayTwoWithoutArrow"];
					((Button)sender).Tag = "CMD_DisplayTwoWithoutArrow";
					break;
				// Uses the same crossed naming as on enter: Tag "UnMuteRxAudio" goes back to
				// "CMD_MainMuteRxAudio".
				case "UnMuteRxAudio":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_MainMuteRxAudio"];
					break;
				case "MuteRxAudio":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_MainUnMuteRxAudio"];
					break;
				case "CMD_ViewPageFullScreen":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_ViewPageFullScreen"];
					break;
				case "CMD_ViewPageNormalScreen":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_ViewPageNormalScreen"];
					break;
				case "CMD_Mosaic":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_Mosaic"];
					break;
				case "CMD_LayoutFullScreen":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_LayoutFullScreen"];
					break;
				case "CMD_ProjectionPreview":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_ProjectionPreview"];
					break;
				case "UnMuteDisplayOneRxAudio":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_MuteRxAudio"];
					break;
				case "MuteDisplayOneRxAudio":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_UnMuteRxAudio"];
					break;
				case "UnMuteDisplayTwoRxAudio":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_MuteRxAudio"];
					break;
				case "MuteDisplayTwoRxAudio":
					((Button)sender).Template = (ControlTemplate)this.Resources["CMD_UnMuteRxAudio"];
					break;
			}
		}

		/// <summary>
		/// The host layout shows the permission line and container, indents the participant list by
		/// 60 and widens the permission text and attendee panel to 550. The non-host layout hides
		/// those, removes the indent and uses 500.
		/// </summary>
		private void HostAndNonHostUIAttendeesListTitleProcessor(bool _IsHost)
		{
			if (_IsHost)
			{
				this.Participants_UserControl.Line_HostPermission.Visibility = Visibility.Visible;
				this.Participants_UserControl.GRD_HostPermissionContainer.Visibility = Visibility.Visible;
				this.Participants_UserControl.Participants_ListView.Margin = new Thickness(60.0, 0.0, 0.0, 0.0);
				this.Participants_UserControl.TXT_Permission.Width = 550.0;
				this.Participants_UserControl.ST_AllAttendeesPanel.Width = 550.0;
			}
			else
			{
				this.Participants_UserControl.Line_HostPermission.Visibility = Visibility.Hidden;
				this.Participants_UserControl.GRD_HostPermissionContainer.Visibility = Visibility.Hidden;
				this.Participants_UserControl.Participants_ListView.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
				this.Participants_UserControl.TXT_Permission.Width = 500.0;
				this.Participants_UserControl.ST_AllAttendeesPanel.Width = 500.0;
			}
		}
	}
}
