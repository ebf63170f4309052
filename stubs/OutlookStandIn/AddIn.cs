// Stand-in for the VSTO add-in runtime (Microsoft.Office.Tools.Outlook and
// Microsoft.VisualStudio.Tools.Applications.Runtime): the base class of ThisAddIn, the factory
// it is handed, and the entry point through which the host starts and stops an add-in.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    /// <summary>
    /// What the host calls on an add-in: initialise, finish the start-up, shut down.
    /// </summary>
    public interface IEntryPoint
    {
        void Initialize();

        void FinishInitialization();

        void OnShutdown();
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    public class Factory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory() => ribbonFactory;
    }

    public interface IFormRegion
    {
    }

    public class FormRegionCollectionBase : ReadOnlyCollection<IFormRegion>
    {
        public FormRegionCollectionBase(IList<IFormRegion> list) : base(list)
        {
        }
    }

    public abstract class OutlookAddInBase : IEntryPoint
    {
        public event EventHandler Startup;

        public event EventHandler Shutdown;

        /// <summary>
        /// The form regions of the add-in, of which an add-in without a form region has none.
        /// </summary>
        public IList<IFormRegion> GetFormRegions() => new List<IFormRegion>();

        public FormRegionCollectionBase GetFormRegions(object window, Type type) =>
            (FormRegionCollectionBase)Activator.CreateInstance(type, GetFormRegions());

        protected virtual void Initialize()
        {
        }

        protected virtual void FinishInitialization()
        {
        }

        protected void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);

        protected virtual void OnShutdown() => Shutdown?.Invoke(this, EventArgs.Empty);

        void IEntryPoint.Initialize() => Initialize();

        void IEntryPoint.FinishInitialization() => FinishInitialization();

        void IEntryPoint.OnShutdown() => OnShutdown();
    }
}
