namespace Microsoft.Shell
{
  /// <summary>
  /// Win32 window message identifiers, as NativeMethods.MessageHandler receives them.
  /// </summary>
  internal enum WM : uint
  {
  }
}
