namespace CShare
{
    /// <summary>
    /// Test helper. The parser logs its failures through MainMenu.Log; the real MainMenu is a WPF
    /// Window, which Mono cannot load, so the linked parser source logs through this holder of the
    /// same log4net logger instead.
    /// </summary>
    internal static class MainMenu
    {
        public static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(MainMenu));
    }
}
