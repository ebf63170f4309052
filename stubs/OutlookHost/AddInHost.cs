// Stand-in host: starts an add-in the way the VSTO runtime does inside Outlook.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace OutlookHost
{
    /// <summary>
    /// Creates the add-in's factory and entry class, runs its start-up, and creates its ribbons
    /// for each window that opens.
    /// </summary>
    public class AddInHost
    {
        private readonly Assembly addInAssembly;
        private readonly Factory factory = new Factory();
        private IEntryPoint addIn;

        public AddInHost(Assembly addInAssembly) => this.addInAssembly = addInAssembly;

        public void Start()
        {
            var entryClass = addInAssembly.GetTypes().Single(t => typeof(OutlookAddInBase).IsAssignableFrom(t));
            addIn = (IEntryPoint)Activator.CreateInstance(entryClass, factory);
            addIn.Initialize();
            addIn.FinishInitialization();
        }

        /// <summary>
        /// Creates each ribbon of the add-in for the window and raises its Load.
        /// </summary>
        public List<RibbonBase> OpenRibbons(Inspector inspector)
        {
            var ribbons = addInAssembly.GetTypes().Where(t => typeof(RibbonBase).IsAssignableFrom(t))
                .Select(t => (RibbonBase)Activator.CreateInstance(t)).ToList();
            foreach (var ribbon in ribbons)
            {
                ribbon.Context = inspector;
                ribbon.OnLoad();
            }
            return ribbons;
        }

        /// <summary>
        /// Raises Close on the window's ribbons and shuts the add-in down.
        /// </summary>
        public void Close(IEnumerable<RibbonBase> ribbons)
        {
            foreach (var ribbon in ribbons)
            {
                ribbon.OnClose();
            }
            addIn.OnShutdown();
        }
    }
}
