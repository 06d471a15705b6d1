// Stand-in for Telerik's RadTreeView: what the project and the plug-in call. An item is made from its data and
// the item template, and kept, so that it stays expanded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs { }
}

namespace Telerik.Windows.Controls
{
    public class HierarchicalDataTemplate : DataTemplate
    {
        public Binding ItemsSource { get; set; }
    }

    public class RadTreeView : FrameworkElement
    {
        private readonly Dictionary<object, RadTreeViewItem> made = new();
        public bool IsLoadOnDemandEnabled { get; set; }
        public IEnumerable ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }
        public event EventHandler<RadRoutedEventArgs> LoadOnDemand;
        /// <summary>
        /// Items yields RadTreeViewItem containers here, unlike Telerik's ItemsControl-based tree,
        /// where with ItemsSource set Items holds the data objects.
        /// </summary>
        public IEnumerable<RadTreeViewItem> Items => ItemsFor(ItemsSource);

        internal IEnumerable<RadTreeViewItem> ItemsFor(IEnumerable data) =>
            data?.Cast<object>().Select(d => made.TryGetValue(d, out var item) ? item : made[d] = new RadTreeViewItem(this, d)) ?? [];

        internal void RaiseLoadOnDemand(RadTreeViewItem item) => LoadOnDemand?.Invoke(this, new RadRoutedEventArgs { OriginalSource = item });
    }

    public class RadTreeViewItem : FrameworkElement
    {
        private readonly RadTreeView tree;
        private bool isExpanded;

        internal RadTreeViewItem(RadTreeView tree, object data)
        {
            this.tree = tree;
            DataContext = data;
            Header = tree.ItemTemplate.LoadContent(data);
        }

        public UIElement Header { get; }

        public IEnumerable<RadTreeViewItem> Items => tree.ItemsFor(tree.ItemTemplate is HierarchicalDataTemplate { ItemsSource: { } binding }
            ? (IEnumerable)binding.ValueOf(DataContext) : null);

        public bool IsExpanded
        {
            get => isExpanded;
            set
            {
                isExpanded = value;
                if (value && tree.IsLoadOnDemandEnabled && !Items.Any())
                    tree.RaiseLoadOnDemand(this);
            }
        }
    }
}
