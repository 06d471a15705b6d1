// What Silverlight's build generates from Page.xaml's x:Class and the x:Name that the code uses.
using System;
using System.Windows;
using Telerik.Windows.Controls;

namespace TreeViewLoadOnDemand
{
    public partial class Page
    {
        internal RadTreeView treeView;

        private void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/TreeViewLoadOnDemand;component/Page.xaml", UriKind.Relative));
            this.treeView = (RadTreeView)this.FindName("treeView");
        }
    }
}
