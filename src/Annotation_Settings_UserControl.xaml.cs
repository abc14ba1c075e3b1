/*
 * Code-behind for an annotation toolbar control, in which each image button keeps its visual state
 * as a string in its Tag, and that same string is the key of the ControlTemplate resource it
 * shows. Handlers read the Tag, look up the paired resource, then write both Template and Tag so
 * the next event sees the new state. Tool presses first reset six tool buttons to unpressed, then
 * press the sender. Many click handlers only show a toast through MainMenu's shared instance,
 * while others raise public events for the hosting code. A static field caches one shared
 * instance, and collected ink strokes are appended to a public list.
 */
namespace CShare
{
    #region Ref NS
    using System;
    using System.Windows;
    using System.Windows.Controls;
    #endregion

    /// <summary>
    /// Interaction logic for Annotation_Settings_UserControl.xaml
    /// </summary>
    public partial class Annotation_Settings_UserControl : UserControl
    {
        #region Events

        /// <summary>
        /// The events raised in this class use the null-conditional Invoke with this control as
        /// sender, so having no subscriber is not an error.
        /// </summary>
        public event EventHandler AutoHideClicked;
        public event EventHandler QuickMenuClicked;
        public event EventHandler Change_HostSettings;
        public event EventHandler shapes_GRD;
        public event EventHandler erase_GRD;
        public event EventHandler colorpicker_GRD;
        public event EventHandler marker_GRD;
        public event EventHandler pen_GRD;
        public event EventHandler Hide_GRD;
        public event EventHandler Clearall;
        public event EventHandler Redo;
        public event EventHandler Undo;
        public event EventHandler Escape;
        public event EventHandler Textbox;
        public event EventHandler LayoutChanged;
        public event EventHandler LogoutClick;
        public event EventHandler SettingsClick;
        /// <summary>
        /// Unlike the events above, this one carries keyboard arguments rather than plain
        /// EventArgs.
        /// </summary>
        public event System.Windows.Input.KeyEventHandler EscapeKey;

        #endregion

        #region Fields and Properties

        /// <summary>
        /// Public and writable, so it can be replaced from outside; GetInstance only fills it when
        /// it is null.
        /// </summary>
        public static Annotation_Settings_UserControl AnnotBarInstance;

        /// <summary>
        /// Container for storing annotation strokes for undo and redo functionality
        /// </summary>
        public System.Collections.Generic.List<System.Windows.Ink.Stroke> LstStrokeContainer = new System.Collections.Generic.List<System.Windows.Ink.Stroke>();

        #endregion

        #region Constructor

        public Annotation_Settings_UserControl()
        {
            InitializeComponent();
            // Page_Loaded and the XAML Loaded handler both attach EscapeKey_Pressed to
            // PreviewKeyDown, each removing it first. Loaded can fire each time the control enters
            // the visual tree.
            Loaded += Page_Loaded;
        }

        #endregion

        /// <summary>
        /// Returns the shared instance, creating it on first use
        /// </summary>
        /// <returns></returns>
        public static Annotation_Settings_UserControl GetInstance()
        {
            // Instances made directly with the public constructor are never stored here; only the
            // one GetInstance creates is cached.
            if (AnnotBarInstance != null)
                return AnnotBarInstance;
            // The assignment expression both stores the new control and returns it, so the first
            // call and every later call return the same object.
            return AnnotBarInstance = new Annotation_Settings_UserControl();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Listen to key events. Removed first, so reloads and the second Loaded handler leave
            // one subscription.
            PreviewKeyDown -= EscapeKey_Pressed;
            PreviewKeyDown += EscapeKey_Pressed;
        }

        /// <summary>
        /// Handles the hover event of a given image button and swaps its image
        /// </summary>
        private void GenericMouseHoverImageProcesser(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The sender must be a Button with a non-null Tag: a null from the as-cast or a null
            // Tag makes this line throw.
            var toggle = (sender as Button).Tag.ToString();
            // Each call flips the state whatever mouse event triggered it; for example, Tag
            // "CMD_Profile_Leave" becomes "CMD_Profile_Enter", and the next call turns it back.
            switch (toggle)
            {
                case "CMD_Profile_Leave":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_Profile_Enter"];
                    ((Button)sender).Tag = "CMD_Profile_Enter";
                    break;

                case "CMD_Profile_Enter":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_Profile_Leave"];
                    ((Button)sender).Tag = "CMD_Profile_Leave";
                    break;

                case "CMD_Logout_Leave":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_Logout_Enter"];
                    ((Button)sender).Tag = "CMD_Logout_Enter";
                    break;

                case "CMD_Logout_Enter":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_Logout_Leave"];
                    ((Button)sender).Tag = "CMD_Logout_Leave";
                    break;

                // Any other Tag, including those of buttons handled elsewhere, leaves the button
                // unchanged.
                default:
                    break;
            }
        }

        /// <summary>
        /// Reset imageButton to default state
        /// </summary>
        public void CMD_ResetButtonImage()
        {
            //set all btn press state to not pressed
            CMD_Marker.Template = (ControlTemplate)Resources["CMD_Marker_UnPressed"];
            // Tag is written together with Template because the togglers decide the next state
            // from Tag alone, so a Template change without its Tag would be overwritten on the
            // next toggle.
            CMD_Marker.Tag = "CMD_Marker_UnPressed";

            CMD_ColorPicker.Template = (ControlTemplate)Resources["CMD_ColorPicker_UnPressed"];
            CMD_ColorPicker.Tag = "CMD_ColorPicker_UnPressed";

            CMD_Pen.Template = (ControlTemplate)Resources["CMD_Pen_UnPressed"];
            CMD_Pen.Tag = "CMD_Pen_UnPressed";

            CMD_Eraser.Template = (ControlTemplate)Resources["CMD_Eraser_UnPressed"];
            CMD_Eraser.Tag = "CMD_Eraser_UnPressed";

            CMD_Font.Template = (ControlTemplate)Resources["CMD_Font_UnPressed"];
            CMD_Font.Tag = "CMD_Font_UnPressed";

            CMD_Shapes.Template = (ControlTemplate)Resources["CMD_Shapes_UnPressed"];
            CMD_Shapes.Tag = "CMD_Shapes_UnPressed";
        }

        /// <summary>
        /// Handles the press event of a given image button and shows the associated image
        /// </summary>
        private void GenericButtonImageToggler(object sender, RoutedEventArgs e)
        {
            // Resetting first means that, when the sender is one of the six reset buttons, its Tag
            // is always "_UnPressed" by the time it is read, so clicking an already pressed Pen,
            // for example, leaves it pressed rather than releasing it.
            CMD_ResetButtonImage();

            // This is the same precondition as the hover handler: a non-Button sender or a null
            // Tag throws here, after the reset has already run.
            var toggle = (sender as Button).Tag.ToString();
            switch (toggle)
            {
                case "CMD_Marker_UnPressed":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_Marker_Pressed"];
                    ((Button)sender).Tag = "CMD_Marker_Pressed";
                    break;

                case "CMD_ColorPicker_UnPressed":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_ColorPicker_Pressed"];
                    ((Button)sender).Tag = "CMD_ColorPicker_Pressed";
                    break;

                case "CMD_Pen_UnPressed":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_Pen_Pressed"];
                    ((Button)sender).Tag = "CMD_Pen_Pressed";
                    break;

                case "CMD_Eraser_UnPressed":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_Eraser_Pressed"];
                    ((Button)sender).Tag = "CMD_Eraser_Pressed";
                    break;

                case "CMD_Font_UnPressed":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_Font_Pressed"];
                    ((Button)sender).Tag = "CMD_Font_Pressed";
                    break;

                case "CMD_Shapes_UnPressed":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_Shapes_Pressed"];
                    ((Button)sender).Tag = "CMD_Shapes_Pressed";
                    break;

                // Thickness is not among the buttons CMD_ResetButtonImage resets, so it stays
                // pressed while other tools are picked; once its Tag is "CMD_Thickness_Pressed",
                // no case matches and further clicks leave it pressed.
                case "CMD_Thickness_UnPressed":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_Thickness_Pressed"];
                    ((Button)sender).Tag = "CMD_Thickness_Pressed";
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Toggles the image of the auto hide, quick menu and layout buttons
        /// </summary>
        private void AutoHide_and_QuickMenu_Toggler(object sender, RoutedEventArgs e)
        {
            var toggle = (sender as Button).Tag.ToString();
            // Unlike the tool toggler, this one flips each button between its two states and does
            // not touch any other button.
            switch (toggle)
            {
                case "CMD_QuickMenu_UnPressed":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_QuickMenu_Pressed"];
                    ((Button)sender).Tag = "CMD_QuickMenu_Pressed";
                    break;

                case "CMD_QuickMenu_Pressed":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_QuickMenu_UnPressed"];
                    ((Button)sender).Tag = "CMD_QuickMenu_UnPressed";
                    break;

                case "CMD_AutoHide_UnPressed":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_AutoHide_Pressed"];
                    ((Button)sender).Tag = "CMD_AutoHide_Pressed";
                    break;

                case "CMD_AutoHide_Pressed":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_AutoHide_UnPressed"];
                    ((Button)sender).Tag = "CMD_AutoHide_UnPressed";
                    break;

                case "CMD_Layout_Pressed":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_Layout_UnPressed"];
                    ((Button)sender).Tag = "CMD_Layout_UnPressed";
                    // LayoutChanged is raised in both directions and only after the Tag has been
                    // updated; handlers get this control as sender, not the button.
                    LayoutChanged?.Invoke(this, e);
                    break;

                case "CMD_Layout_UnPressed":
                    ((Button)sender).Template = (ControlTemplate)Resources["CMD_Layout_Pressed"];
                    ((Button)sender).Tag = "CMD_Layout_Pressed";
                    LayoutChanged?.Invoke(this, e);
                    break;

                default:
                    break;
            }
        }

        private void Annotation_UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Listen to key events. Removed first, so reloads and the second Loaded handler leave
            // one subscription.
            PreviewKeyDown -= EscapeKey_Pressed;
            PreviewKeyDown += EscapeKey_Pressed;
        }

        private void CMD_Autohide_Click(object sender, RoutedEventArgs e)
        {
            // These click handlers change no button state and raise no event; they only pass the
            // toast text to the MainMenu shared instance.
            MainMenu.GetInstance().SetToastMsg("Feature currently not available");
        }

        private void CMD_QuickMenu_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().SetToastMsg("Feature currently not available");
        }

        private void CMD_Escape_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().SetToastMsg("Feature currently not available");
        }

        private void CMD_Undo_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().SetToastMsg("Feature currently not available");
        }

        /// <summary>
        /// Captured each time a stroke is drawn on the ink_Canvas
        /// </summary>
        private void CMD_InkCanvas_StrokeCollected(object sender, System.Windows.Controls.InkCanvasStrokeCollectedEventArgs e)
        {
            // The stroke object from the event arguments is stored, so the list refers to the same
            // strokes the InkCanvas holds.
            LstStrokeContainer.Add(e.Stroke);
        }

        private void CMD_Redo_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().SetToastMsg("Feature currently not available");
        }

        private void CMD_ClearAll_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().SetToastMsg("Feature currently not available");
        }

        private void CMD_Save_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().SetToastMsg("Feature currently not available");
        }

        private void CMD_Marker_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().SetToastMsg("Feature currently not available");
        }

        private void CMD_ColorPicker_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().SetToastMsg("Feature currently not available");
        }

        private void CMD_Pen_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().SetToastMsg("Feature currently not available");
        }

        private void CMD_Eraser_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().SetToastMsg("Feature currently not available");
        }

        private void CMD_TextBox_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().SetToastMsg("Feature currently not available");
        }

        private void CMD_Shapes_Click(object sender, RoutedEventArgs e)
        {
            MainMenu.GetInstance().SetToastMsg("Feature currently not available");
        }

        private void CMD_Change_HostName_and_PIC(object sender, RoutedEventArgs e)
        {
            // Change_HostSettings is raised before Hide_GRD, so its handlers run first.
            Change_HostSettings?.Invoke(this, e);
            // Hide_GRD is raised even when Change_HostSettings has no subscribers.
            Hide_GRD?.Invoke(this, e);
        }

        /// <summary>
        ///  Esc key is pressed
        /// </summary>
        private void EscapeKey_Pressed(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only Escape is acted on, and e.Handled is never set, so every key, Escape included,
            // keeps routing to the focused element after this tunnelling PreviewKeyDown handler.
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                MainMenu.GetInstance().SetToastMsg("Feature currently not available");
            }
        }

        private void CMD_LayoutSelection_Click(object sender, RoutedEventArgs e)
        {
            // The layout image and Tag are flipped, and LayoutChanged is raised, before Hide_GRD
            // is raised.
            AutoHide_and_QuickMenu_Toggler(sender, e);
            Hide_GRD?.Invoke(this, e);
        }

        private void CMD_Escape_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The Escape button is reset to its "_Leave" resource, while Redo, Undo and ClearAll
            // go back to "_UnPressed"; each is reset whatever its current Tag is.
            CMD_Escape.Template = (ControlTemplate)Resources["CMD_Escape_Leave"];
            CMD_Escape.Tag = "CMD_Escape_Leave";
        }

        private void CMD_Logout_Click(object sender, RoutedEventArgs e)
        {
            // Only raises LogoutClick; no button state changes here, so anything done on logout
            // depends on the subscribers.
            LogoutClick?.Invoke(this, e);
        }

        private void CMD_Redo_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Both Template and Tag are restored, so the button's stored state matches what it
            // shows once the pointer has left.
            CMD_Redo.Template = (ControlTemplate)Resources["CMD_Redo_UnPressed"];
            CMD_Redo.Tag = "CMD_Redo_UnPressed";
        }

        private void CMD_Undo_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CMD_Undo.Template = (ControlTemplate)Resources["CMD_Undo_UnPressed"];
            CMD_Undo.Tag = "CMD_Undo_UnPressed";
        }

        private void CMD_ClearAll_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CMD_ClearAll.Template = (ControlTemplate)Resources["CMD_ClearAll_UnPressed"];
            CMD_ClearAll.Tag = "CMD_ClearAll_UnPressed";
        }

        private void Settings_Btn_Click(object sender, RoutedEventArgs e)
        {
            // Only raises SettingsClick; like the logout handler, it changes no Template or Tag.
            SettingsClick?.Invoke(this, e);
        }

        private void CMD_Escape_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }
    }
}
