using System;
using System.Runtime.InteropServices;

namespace zalvevio.OutlookZipper
{
  /// <summary>
  /// The COM interface through which an Office window hands out its window handle.
  /// </summary>
  [ComImport]
  [Guid("00000114-0000-0000-C000-000000000046")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  internal interface IOleWindow
  {
    void GetWindow(out IntPtr phwnd);
  }
}
