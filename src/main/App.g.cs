// What Silverlight's build generates from App.xaml's x:Class.
using System;
using System.Windows;

namespace TreeViewLoadOnDemand
{
    public partial class App
    {
        private void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/TreeViewLoadOnDemand;component/main/App.xaml", UriKind.Relative));
        }
    }
}
