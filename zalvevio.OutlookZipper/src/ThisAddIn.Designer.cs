namespace zalvevio.OutlookZipper
{
    /// <summary>
    /// The add-in's entry class: the host creates it with its factory and starts it.
    /// </summary>
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        public ThisAddIn(Microsoft.Office.Tools.Outlook.Factory factory)
        {
            Globals.Factory = factory;
        }

        protected override void Initialize()
        {
            base.Initialize();
            Globals.ThisAddIn = this;
        }

        protected override void FinishInitialization()
        {
            this.InternalStartup();
            this.OnStartup();
        }
    }

    internal sealed partial class Globals
    {
        private static ThisAddIn _ThisAddIn;
    }
}
