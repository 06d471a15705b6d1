// What Silverlight's build generates from App.xaml's x:Class.
using System;
using System.Windows;

namespace TreeViewLoadOnDemand
{
    public partial class App
    {
        private void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/TreeViewLoadOnDemand;component/App.xaml", UriKind.Relative));
        }
    }
}
