using System;

namespace zalvevio.OutlookZipper
{
  public class WindowHandle : System.Windows.Forms.IWin32Window
  {
    /// <summary>
    /// Create a wrapper for an object which provides a IOleWindow interface.
    /// </summary>
    /// <param name="context">Context object.</param>
    /// <returns>Function result.</returns>
    public static WindowHandle Create(object context)
    {
      // Contexts that do not expose IOleWindow yield null. A dialog shown with a null owner falls
      // back to the active window.
      if (context is IOleWindow window)
      {
        window.GetWindow(out var handle);
        // A zero handle is treated the same as no window, so callers get null rather than a
        // wrapper around an invalid handle.
        if (handle != IntPtr.Zero)
          return new WindowHandle(handle);
      }

      return null;
    }
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="handle">Window handle.</param>
    public WindowHandle(IntPtr handle) => this.Handle = handle;

    /// <summary>
    /// Window handle.
    /// </summary>
    public IntPtr Handle { get; }
  }
}
