/*
 * Shows a tree that loads one level at a time. On load it asks the service for the children of id
 * 0, and each on-demand expansion asks for the children of the expanded item's id. Every reply is
 * appended to a flat list, which is used to find parents by id. Replies for id 0 become the root
 * items, and other replies are added to the parent's Children collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace TreeViewLoadOnDemand
{
    public partial class Page : UserControl
    {        
        private DataService service = new DataService(1000);
        private IList<MyDataType> flatList = new List<MyDataType>();

        public Page()
        {            
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(Page_Loaded);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            service.GetChildItemsComplete += new System.EventHandler<MyDataTypeResultArgs>(service_GetChildItemsComplete);
            service.GetChildItems(0);           
        }
        
        private void service_GetChildItemsComplete(object sender, MyDataTypeResultArgs e)
        {
            foreach (MyDataType data in e.Result)
            {
                flatList.Add(data);
            }

            // Id 0 is the root level, which has no item of its own to attach children to.
            if (e.ParentId == 0)
            {
                ObservableCollection<MyDataType> rootItems = new ObservableCollection<MyDataType>();
                foreach (MyDataType data in e.Result)
                {
                    rootItems.Add(data);
                }
                this.treeView.ItemsSource = rootItems;
            }
            else
            {                                        
                // First throws if no loaded item has this id.
                MyDataType parent = flatList.Where<MyDataType>(data => data.Id == e.ParentId).First<MyDataType>();
                foreach (MyDataType data in e.Result)
                {
                    parent.Children.Add(data);
                }
            }
        }

        private void treeView_LoadOnDemand(object sender, RadRoutedEventArgs e)
        {
            // The expanded container's DataContext is the bound MyDataType, and its id is the one
            // requested.
            MyDataType item = ((e.OriginalSource as RadTreeViewItem).DataContext as MyDataType);
            service.GetChildItems(item.Id);
        }
    }
}
