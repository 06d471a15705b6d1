/*
 * A tree node with a description, an integer id and a child list. The constructor creates the list
 * as an ObservableCollection, so children added later raise change notifications.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TreeViewLoadOnDemand
{
    public class MyDataType
    {
        public MyDataType()
        {
            Children = new ObservableCollection<MyDataType>();
        }

        private IList<MyDataType> children;

        public IList<MyDataType> Children
        {
            get { return children; }
            private set { children = value; }
        }

        private string description;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
    }
}
