/*
 * Turns clicks on the menu bar's named grids into events for the main window to act on. A
 * left-button press first asks the MainMenu singleton whether the view behind that grid is already
 * showing, and stops if it is; otherwise it resets grid styling and raises the event that matches
 * the grid's name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CShare
{
    /// <summary>
    /// Interaction logic for UCMenuBar.xaml
    /// </summary>
    public partial class UCMenuBar : UserControl
    {
        public event EventHandler EntMyDesktop;

        public event EventHandler EntLive;

        public event EventHandler EntParticipantList;

        public event EventHandler EntMyApps;

        public event EventHandler EntMyWhiteBoard;

        public UCMenuBar()
        {
            InitializeComponent();
        }

        public void SetDefaultSelectedGrid()
        {
        }

        private void ResetGridStyle()
        {
        }

        /// <summary>
        /// Maps a grid name to the visibility of the MainMenu panel it opens, so "GRD_Share" reads
        /// GRD_MyAppsView. Matching is exact and case-sensitive, and an unknown name yields
        /// Collapsed, so a click on it is never treated as already open.
        /// </summary>
        private Visibility GetVisibilityForViewByString(string Name)
        {
            if (Name.Equals("GRD_Share"))
            {
                return MainMenu.GetInstance().GRD_MyAppsView.Visibility;
            }
            else if (Name.Equals("GRD_View"))
            {
                return MainMenu.GetInstance().GRD_Streams.Visibility;
            }
            else if (Name.Equals("GRD_Whiteboard"))
            {
                return MainMenu.GetInstance().GRD_AvailableSoon.Visibility;
            }
            else if (Name.Equals("GRD_Participants"))
            {
                return MainMenu.GetInstance().ParticipantsList_GRD.Visibility;
            }
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Shared handler for the menu grids, so the sender must be a Grid whose Name drives both
        /// the check and the event. The early return keeps a repeat click on the open view from
        /// raising its event again.
        /// </summary>
        private void GenericMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (GetVisibilityForViewByString((sender as Grid).Name.ToString()) == Visibility.Visible)
            {
                return;
            }
            this.ResetGridStyle();
            // A grid name with no case here raises nothing, although styles have already been
            // reset.
            switch ((sender as Grid).Name.ToString())
            {
                case "GRD_View":
                    {
                        this.EntLive(this, e);
                        break;
                    }
                case "GRD_Share":
                    {
                        this.EntMyApps(this, e);
                        break;
                    }
                case "GRD_Whiteboard":
                    {
                        this.EntMyWhiteBoard(this, e);
                        break;
                    }
                case "GRD_Participants":
                    {
                        this.EntParticipantList(this, e);
                        break;
                    }
            }
        }
    }
}
