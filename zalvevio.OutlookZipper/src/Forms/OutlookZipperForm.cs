using System.Windows.Forms;

namespace zalvevio.OutlookZipper.Forms
{
    /// <summary>
    /// Base class of the add-in's dialogs.
    /// </summary>
    public class OutlookZipperForm : Form
    {
    }
}
