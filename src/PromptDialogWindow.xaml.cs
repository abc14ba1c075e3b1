/*
 * Runs a two-step connect prompt: the user types a dotted IPv4 address, which is checked and sent
 * to MainMenu as a peer-resolve request, then types a numeric PIN, which is sent as a connection
 * request. DialogState records which step is showing and travels with every submit and cancel call
 * to the MainMenu singleton. After a successful resolve the window is hidden rather than closed,
 * so the same instance can come back through ShowPinEntry with a Back button. Closing the window
 * in either step reports a cancel to MainMenu.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using CShare.LanguageSupport;
using CShare.Model;

namespace CShare
{
    /// <summary>
    /// Interaction logic for PromptDialogWindow.xaml
    /// </summary>
    public partial class PromptDialogWindow : Window
    {
        /// <summary>
        /// Stays zero until Window_Loaded runs, because WPF creates the native window handle only
        /// when the window is first shown.
        /// </summary>
        public nint PromptDialogWindowHandle = System.IntPtr.Zero;
        public LornedexConstants.PopDialog DialogState;
        /// <summary>
        /// Set as soon as Closing fires and never reset here, so other code can tell that a close
        /// has already begun.
        /// </summary>
        public bool IsClosingInProgress;
        /// <summary>
        /// Starts as NOT_CONFIGURED and is replaced by the network profile id that MainMenu picks
        /// during the IP step.
        /// </summary>
        private uint NwConfigID;
        /// <summary>
        /// Set after a successful peer-resolve submit; ShowPinEntry reads it to decide whether the
        /// Back button appears.
        /// </summary>
        public bool ToShowBackButton;

        public PromptDialogWindow(LornedexConstants.PopDialog DialogSelected, string ReceiverName)
        {
            InitializeComponent();

            DialogState = DialogSelected;

            NwConfigID = LornedexConstants.NOT_CONFIGURED;

            // Only the IpEntry and PinEntry dialog values set up a grid; any other value leaves
            // both grids as the XAML defines them.
            switch (DialogSelected)
            {
                case LornedexConstants.PopDialog.IpEntry:
                    GRD_IpEntry.Visibility = Visibility.Visible;
                    this.Title = CollaborateShare.Connect_meeting_room;
                    TXT_IP.Focus();
                    break;
                case LornedexConstants.PopDialog.PinEntry:
                    ShowPinEntry(ReceiverName);
                    break;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            var wih = new WindowInteropHelper(window);
            PromptDialogWindowHandle = wih.Handle;
            /* move the window to foreground. */
            LornedexWrapperAPI.PPCast_ShowForeGround((uint)PromptDialogWindowHandle);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing fires for Escape, the close button and Close() alike, but not for Hide(), so
            // hiding after the IP step does not count as a cancel.
            IsClosingInProgress = true;

            switch (DialogState)
            {
                case LornedexConstants.PopDialog.PinEntry:
                case LornedexConstants.PopDialog.IpEntry:
                    PerformCancelClick();
                    break;
            }
        }

        private void PerformCancelClick()
        {
            // DialogState is passed by ref, so MainMenu may change the state this window holds.
            MainMenu.GetInstance().PromptDialogCancel(ref DialogState);
        }

        private void CmdClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public void FadeInputErrorDialog(string ErrorString)
        {
            // Connect stays disabled until the KeyUp handler sees at least four characters in the
            // cleared PIN box again.
            CMD_Connect.IsEnabled = false;
            TXT_Pin.Clear();
            TXT_Pin.Focus();
            Lbl_InvalidPIN.Text = ErrorString;

            // A DispatcherTimer raises Tick on the UI thread, so the label can be cleared
            // directly; stopping it in the handler makes it fire only once, two seconds later.
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };

            timer.Start();
            timer.Tick += (_sender, args) =>
            {
                Lbl_InvalidPIN.Text = "";
                timer.Stop();
            };
        }

        private void CMD_Connect_Click(object sender, RoutedEventArgs e)
        {
            // Input that is only whitespace counts as empty, and the trimmed text is what gets
            // submitted.
            if (string.IsNullOrEmpty(TXT_Pin.Text.Trim()))
            {
                FadeInputErrorDialog(CollaborateShare.Type_Code_Correctly);
                return;
            }

            MainMenu.GetInstance().PromptDialogSubmit(DialogState, TXT_Pin.Text.Trim(), LornedexConstants.CONNECTION_REQUEST);
        }

        private void TXT_Pin_Input_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // PreviewTextInput runs before the text is inserted, so marking it handled keeps any
            // non-digit out of the box.
            if (!Regex.IsMatch(e.Text, "^[0-9]+$"))
            {
                e.Handled = true;
            }
        }

        private void TXT_Pin_Input_KeyUp(object sender, KeyEventArgs e)
        {
            // Return submits only while Connect is enabled, using the state left by the previous
            // key, and the enabled state is then recomputed from the current text.
            if (e.Key == Key.Return && CMD_Connect.IsEnabled)
            {
                MainMenu.GetInstance().PromptDialogSubmit(DialogState, TXT_Pin.Text.Trim(), LornedexConstants.CONNECTION_REQUEST);
            }

            // More than three characters, meaning four or more, enable Connect; "123" keeps it
            // disabled and "1234" enables it.
            if (TXT_Pin.Text.Trim().Count() > 3)
            {
                CMD_Connect.IsEnabled = true;
                return;
            }

            CMD_Connect.IsEnabled = false;
        }

        private void NextButtonClickEvent()
        {
            // Starts at -1 so an invalid address never reaches the Hide branch at the end.
            var diagRetVal = -1;
            var ipAddress = TXT_IP.Text.Trim();

            if (ValidateIpAddress(ipAddress))
            {
                // A fresh request array replaces the old one, and every entry is pointed at the
                // typed address as a direct IP connection.
                MainMenu.GetInstance().Array_RxConnectionRequest = MainMenu.GetInstance().CreateRxConnectionRequestInstance();

                foreach (var s in MainMenu.GetInstance().Array_RxConnectionRequest)
                {
                    s.IpAddressToConnect = ipAddress;
                    s.eReceiverType = LornedexHeader.ReceiverType.CONNECT_VIA_IP;
                }

                DialogState = LornedexConstants.PopDialog.IpEntry;

                NwConfigID = MainMenu.GetInstance().GetDefaultNwConfigID_ConnectionRequestObj(ref MainMenu.GetInstance().Array_RxConnectionRequest);
                /*
                    while scanning, we are getting multiple NW Profile for same Receiver Instance
                    So take any one of the id
                 */
                diagRetVal = MainMenu.GetInstance().PromptDialogSubmit(DialogState, ipAddress, LornedexConstants.PEER_RESOLVE_REQUEST, NwConfigID);
            }
            else
            {
                Lbl_InvalidIP.Text = CollaborateShare.Type_IP_Address_Correctly;

                var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };

                timer.Start();
                timer.Tick += (_sender, args) =>
                 {
                     Lbl_InvalidIP.Text = "";
                     timer.Stop();
                 };
            }

            // A return value of 0 from the peer-resolve submit hides the window and arms the Back
            // button for the PIN step that follows.
            if (diagRetVal == 0)
            {
                ToShowBackButton = true;
                Hide();
            }
        }


        private void CMD_Next_Click(object sender, RoutedEventArgs e)
        {
            NextButtonClickEvent();
        }

        private bool ValidateIpAddress(string _Ip)
        {
            var _ipPattern =
                "^(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])$";

            var r = new Regex(_ipPattern, RegexOptions.IgnoreCase);

            return r.IsMatch(_Ip);
        }

        public void ShowPinEntry(string ReceiverName)
        {
            DialogState = LornedexConstants.PopDialog.PinEntry;
            GRD_PinEntry.Visibility = Visibility.Visible;
            GRD_IpEntry.Visibility = Visibility.Hidden;

            Lbl_ReceiverName.Content = ReceiverName;

            TXT_Pin.Focus();

            // The Back button is only ever made visible here, and only after a resolve from this
            // window succeeded.
            if (ToShowBackButton) CMD_Back.Visibility = Visibility.Visible;
        }

        private void CMD_Back_Click(object sender, RoutedEventArgs e)
        {
            // A nonzero return from the cancel call is only logged; the dialog still goes back to
            // the IP step.
            if (LornedexWrapperAPI.PPCast_Sender_FlipCancelConnection() != 0)
            {
                MainMenu.Log.Fatal("LornedexWrapperAPI.PPCast_Sender_FlipCancelConnection() failed");
            }
            CMD_Back.Visibility = Visibility.Hidden;
            GRD_PinEntry.Visibility = Visibility.Hidden;
            GRD_IpEntry.Visibility = Visibility.Visible;
            CMD_Connect.IsEnabled = false;
            TXT_IP.Focus();
            TXT_Pin.Clear();
            TXT_Pin.Focus();
        }

        private void TXT_IP_Box1_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!Regex.IsMatch(e.Text, "^[0-9]+$"))
            {
                e.Handled = true;
            }

            // Text still holds the content from before this keystroke, so once the box already has
            // three characters, focus moves to the next box.
            if (TXT_IP_Box1.Text.Trim().Count() > 2)
            {
                TXT_IP_Box2.Focus();
            }
        }

        private void TXT_IP_Box2_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!Regex.IsMatch(e.Text, "^[0-9]+$"))
            {
                e.Handled = true;
            }

            if (TXT_IP_Box2.Text.Trim().Count() > 2)
            {
                TXT_IP_Box3.Focus();
            }
        }

        private void TXT_IP_Box3_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!Regex.IsMatch(e.Text, "^[0-9]+$"))
            {
                e.Handled = true;
            }

            if (TXT_IP_Box3.Text.Trim().Count() > 2)
            {
                TXT_IP_Box4.Focus();
            }
        }

        private void TXT_IP_Box4_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!Regex.IsMatch(e.Text, "^[0-9]+$"))
            {
                e.Handled = true;
            }
        }

        private void TXT_IP_Box1_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            // Spaces do not always reach PreviewTextInput, so they are removed here and the caret
            // is put back at the end of the cleaned text.
            txt.Text = txt.Text.Trim().Replace(" ", "");
            txt.CaretIndex = txt.Text.Trim().Count();
            EnableNextButton();
        }

        private void TXT_IP_Box1_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Blocking clipboard commands stops pasted text from getting past the digit-only
            // filter.
            if (e.Command == ApplicationCommands.Copy ||
                e.Command == ApplicationCommands.Cut ||
                e.Command == ApplicationCommands.Paste)
            {
                e.Handled = true;
            }
        }

        private void EnableNextButton()
        {
            // Next turns on only when all four octet boxes hold text; this check does not limit
            // the octet range.
            if (!string.IsNullOrEmpty(TXT_IP_Box1.Text.Trim()) &&
                !string.IsNullOrEmpty(TXT_IP_Box2.Text.Trim()) &&
                !string.IsNullOrEmpty(TXT_IP_Box3.Text.Trim()) &&
                !string.IsNullOrEmpty(TXT_IP_Box4.Text.Trim()))
            {
                CMD_Next.IsEnabled = true;
                return;
            }

            CMD_Next.IsEnabled = false;
        }

        private void TXT_IP_Box1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && CMD_Next.IsEnabled)
            {
                NextButtonClickEvent();
            }
        }

        private void TXT_IP_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!Regex.IsMatch(e.Text, "^[0-9]|\\.+$"))
            {
                e.Handled = true;
            }
        }

        private void TXT_IP_KeyUp(object sender, KeyEventArgs e)
        {
            // Next follows the full address check after every key, so a partly typed address such
            // as "10.0.0" keeps it disabled.
            if (ValidateIpAddress(TXT_IP.Text.Trim()))
            {
                CMD_Next.IsEnabled = true;
                return;
            }

            CMD_Next.IsEnabled = false;
        }

        private void TXT_IP_KeyDown(object sender, KeyEventArgs e)
        {
            // Acting on KeyDown lets Return submit before the KeyUp handler recomputes Next.
            if (e.Key == Key.Return && CMD_Next.IsEnabled)
            {
                NextButtonClickEvent();
            }
        }
    }
}
