/*
 * Carries one reply of child items together with the id of the parent they belong to, so a handler
 * can place them in the tree.
 */
using System.Collections.Generic;
using System;

namespace TreeViewLoadOnDemand
{
    public class MyDataTypeResultArgs : EventArgs
    {
        private int parentId;

        public int ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }

        private IEnumerable<MyDataType> result;

        public IEnumerable<MyDataType> Result
        {
            get { return result; }
            set { result = value; }
        }
    }
}
