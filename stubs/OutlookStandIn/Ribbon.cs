// Stand-in for the VSTO ribbon runtime (Microsoft.Office.Tools.Ribbon) and the Office Core
// enumeration that the ribbon designer uses. Ribbon components keep their settings in memory;
// the stand-in host builds its compose window from them and raises their events, as Office does.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Microsoft.Office.Core
{
    public enum RibbonControlSize { RibbonControlSizeRegular, RibbonControlSizeLarge }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonControlEventArgs : EventArgs
    {
        public RibbonControlEventArgs(RibbonControl control) => Control = control;

        public RibbonControl Control { get; }
    }

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public enum RibbonControlIdType { Custom, Office }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
    }

    /// <summary>
    /// Creates ribbon components and keeps every ribbon made with it.
    /// </summary>
    public class RibbonFactory
    {
        internal readonly List<RibbonBase> Ribbons = new List<RibbonBase>();

        public RibbonTab CreateRibbonTab() => new RibbonTab();

        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();

        public RibbonButton CreateRibbonButton() => new RibbonButton();
    }

    /// <summary>
    /// A part of a ribbon. Its Context is the window of the ribbon that holds it; the host sets
    /// the ribbon's. Layout has no meaning without a drawn ribbon.
    /// </summary>
    public class RibbonComponent : Component
    {
        private object context;

        public string Name { get; set; }

        public RibbonComponent Parent { get; private set; }

        public dynamic Context
        {
            get => context ?? Parent?.Context;
            set => context = value;
        }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }

        internal class Children<T> : Collection<T> where T : RibbonComponent
        {
            private readonly RibbonComponent owner;

            internal Children(RibbonComponent owner) => this.owner = owner;

            protected override void InsertItem(int index, T item)
            {
                item.Parent = owner;
                base.InsertItem(index, item);
            }
        }
    }

    public class RibbonTab : RibbonComponent
    {
        internal RibbonTab() => Groups = new Children<RibbonGroup>(this);

        public RibbonControlId ControlId { get; } = new RibbonControlId();

        public string Label { get; set; }

        public IList<RibbonGroup> Groups { get; }
    }

    public class RibbonGroup : RibbonComponent
    {
        internal RibbonGroup() => Items = new Children<RibbonControl>(this);

        public string Label { get; set; }

        public IList<RibbonControl> Items { get; }
    }

    public class RibbonControl : RibbonComponent
    {
        private bool enabled = true;

        public event EventHandler EnabledChanged;

        public bool Enabled
        {
            get => enabled;
            set
            {
                enabled = value;
                EnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class RibbonButton : RibbonControl
    {
        internal RibbonButton()
        {
        }

        public event RibbonControlEventHandler Click;

        public Microsoft.Office.Core.RibbonControlSize ControlSize { get; set; }

        public string Description { get; set; }

        public string Label { get; set; }

        public string OfficeImageId { get; set; }

        public string ScreenTip { get; set; }

        public bool ShowImage { get; set; }

        /// <summary>
        /// Raises Click, as Office does when the button is pressed.
        /// </summary>
        public void PerformClick() => Click?.Invoke(this, new RibbonControlEventArgs(this));
    }

    public class RibbonBase : RibbonComponent
    {
        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            Tabs = new Children<RibbonTab>(this);
            factory.Ribbons.Add(this);
        }

        public event RibbonUIEventHandler Load;

        public event EventHandler Close;

        public RibbonFactory Factory { get; }

        public string RibbonType { get; set; }

        public IList<RibbonTab> Tabs { get; }

        /// <summary>
        /// Raises Load, as Office does when the ribbon's window opens.
        /// </summary>
        public void OnLoad() => Load?.Invoke(this, new RibbonUIEventArgs());

        /// <summary>
        /// Raises Close, as Office does when the ribbon's window closes.
        /// </summary>
        public void OnClose() => Close?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// The ribbons of an add-in, all of them or those of one window.
    /// </summary>
    public abstract class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;
        private object context;

        protected RibbonCollectionBase(RibbonFactory factory) => this.factory = factory;

        protected T GetRibbon<T>() where T : RibbonBase =>
            factory.Ribbons.OfType<T>().FirstOrDefault(r => context == null || Equals((object)r.Context, context));

        protected T GetRibbonContextCollection<T>(object context) where T : RibbonCollectionBase
        {
            var collection = (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { factory }, null);
            collection.context = context;
            return collection;
        }
    }
}
