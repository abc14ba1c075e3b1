/*
 * Splits a command-line string into arguments with the Windows shell parser and copies them into a
 * managed string array, releasing the native buffer afterwards.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Microsoft.Shell
{
  [SuppressUnmanagedCodeSecurity]
  internal static class NativeMethods
  {
    public delegate IntPtr MessageHandler(WM uMsg, IntPtr wParam, IntPtr lParam, out bool handled);

    [DllImport("shell32.dll", EntryPoint = "CommandLineToArgvW", CharSet = CharSet.Unicode)]
    private static extern IntPtr _CommandLineToArgvW([MarshalAs(UnmanagedType.LPWStr)] String cmdLine, out Int32 numArgs);

    [DllImport("kernel32.dll", EntryPoint = "LocalFree", SetLastError = true)]
    private static extern IntPtr _LocalFree(IntPtr hMem);

    public static String[] CommandLineToArgvW(String cmdLine)
    {
      IntPtr argv = IntPtr.Zero;

      try
      {
        Int32 numArgs = 0;

        argv = _CommandLineToArgvW(cmdLine, out numArgs);

        // A null pointer means the shell call failed, so a Win32Exception is raised; the finally
        // block still runs.
        if (argv == IntPtr.Zero)
          throw new Win32Exception();
        else
        {
          var result = new String[numArgs];

          for (var i = 0; i < numArgs; i++)
          {
            // The native result is an array of string pointers, so argument i sits at byte offset
            // i times the pointer size (on 64-bit, argument 2 is at offset 16).
            IntPtr currArg = Marshal.ReadIntPtr(argv, i * Marshal.SizeOf(typeof(IntPtr)));
            result[i] = Marshal.PtrToStringUni(currArg);
          }

          return result;
        }
      }
      finally
      {
        // The shell allocates the array as one block that is released with LocalFree; doing it in
        // finally frees it after the strings are copied or after a throw.
        _LocalFree(argv);
      }
    }
  }
}
