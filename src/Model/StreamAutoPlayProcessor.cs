/*
 * Carries auto-play settings: a desktop-sharing flag, a window handle to play and a stream ID to
 * stop.
 */
namespace CShare.Model
{
    public class StreamAutoPlayProcessor
    {
        public bool IsDesktopSharing;
        public uint WindowHandle_To_Play;
        public int StreamId_To_Stop;

        public StreamAutoPlayProcessor()
        {
            // The stream ID starts at -1 rather than zero, unlike the handle.
            StreamId_To_Stop = -1;
            IsDesktopSharing = false;
            WindowHandle_To_Play = 0;
        }
    }
}
