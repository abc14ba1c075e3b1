/*
 * Holds display state in public fields: stream ids, per-display arrays, layout types and a layout
 * timer. The constructor only creates the timer with a one-second interval and does not start it.
 */
using System.Windows.Threading;
using System;

namespace CShare.Model
{
    /// <summary>
    /// Model for holding Display related properties.
    /// </summary>
    public class DisplayProperties
    {
        #region Global Variables

        public int OwnStreamId = -1;
        public int DisplayId = -1;
        public int ReceiverDisplayCount = 0;
        /// <summary>
        /// Two entries, indexed by DisplaysArrayIndex (0 and 1), each starting at -1.
        /// </summary>
        public int[] SpotLightedStreamId = { -1, -1 };
        public uint[] StreamsOnEachDisplay = new uint[2];
        public int IncomingStreamCount = -1;
        public bool ShareStreamAudio = true;

        public bool IsSharePage = false;
        //rx list propertise
        public int SelectedRxAudio = -1;
        public int TempDisplayId = -1;
        public DispatcherTimer Layout_timer;
        public int TimerCount = 0;
        public byte AudioSwitchOnOffStatus = 0;

        //Display1 or Display1/Display2 layout types
        public LornedexHeader.ePP_PPCast_LayoutType TempDisplayOneLayoutType;
        public LornedexHeader.ePP_PPCast_LayoutType TempDisplayTwoLayoutType;

        #endregion
        public DisplayProperties()
        {
            // A DispatcherTimer built this way is tied to the dispatcher of the thread that
            // creates it.
            Layout_timer = new DispatcherTimer();
            Layout_timer.Interval = TimeSpan.FromSeconds(1);
        }
    }
}
