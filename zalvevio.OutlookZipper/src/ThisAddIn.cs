/*
 * Startup sets up the shared settings and licensing instances. FinishInitialization calls
 * InternalStartup before OnStartup, so the handler is attached before Startup fires.
 */
using System;
using System.Diagnostics;

namespace zalvevio.OutlookZipper
{
  public partial class ThisAddIn
  {
    private void ThisAddIn_Startup(object sender, EventArgs e)
    {
      // Settings load before licensing, outside the try.
      Zipper.Settings.Instance = Zipper.Settings.Load();
      try
      {
        Zipper.Licensing.Instance = Zipper.Licensing.LoadLicenseKey();
      }
      catch (Exception ex)
      {
        // A license that can't be validated leaves the add-in running, unlicensed.
        Trace.TraceWarning("The license could not be validated: " + ex.Message);
      }
    }

    private void InternalStartup()
    {
      this.Startup += new EventHandler(ThisAddIn_Startup);
    }
  }
}
