/*
 * Simulates an asynchronous child-item query. GetChildItems returns at once, and a background
 * thread waits the configured lag in milliseconds. Reply then runs on the UI dispatcher and raises
 * GetChildItemsComplete with four generated children of the requested parent. Handlers must be
 * attached before the reply arrives, or the result is dropped.
 */
using System.Collections.Generic;
using System.Threading;
using System;

namespace TreeViewLoadOnDemand
{       
    public class DataService
    {
        private int serviceLag;

        public DataService(int serviceLag)
        {
            this.serviceLag = serviceLag;
        }
       
        public void GetChildItems(int parentId)
        {
            Thread t = new Thread(delegate()
            {
                //simulate network lag
                Thread.Sleep(serviceLag);

                // Going through the dispatcher makes handlers run on the UI thread, where they can
                // change collections bound to controls.
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(delegate(){this.Reply(parentId);});
            });

            t.Start();
        }

        private void Reply(int parentId)
        {            
            if (GetChildItemsComplete != null)
            {                
                // Child ids are parentId*10 plus 1 to 4, so parent 3 yields children 31, 32, 33
                // and 34.
                GetChildItemsComplete(this, new MyDataTypeResultArgs()
                {
                    ParentId = parentId,
                    Result = new List<MyDataType>()
                    {
                        new MyDataType() {Description = string.Format("First Child of {0}", parentId), Id = parentId*10+1},
                        new MyDataType() {Description = string.Format("Second Child of {0}", parentId), Id = parentId*10+2},
                        new MyDataType() {Description = string.Format("Third Child of {0}", parentId), Id = parentId*10+3},
                        new MyDataType() {Description = string.Format("Fourth Child of {0}", parentId), Id = parentId*10+4},
                        }
                });
            }
        }

        public event EventHandler<MyDataTypeResultArgs> GetChildItemsComplete;
    }
}
