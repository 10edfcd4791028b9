/*
 * An IAsyncResult that carries a GlobalOperation and an item path as its state. It also carries a
 * success flag that its holder sets. It reports itself as neither completed nor completed
 * synchronously, and it has no wait handle.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Client.Utility
{
    public class CallBackResult : IAsyncResult
    {
        GlobalOperation _globalOp = null;
        string _itemPath = null;
        public CallBackResult(GlobalOperation globalOp,string itemPath)
        {
            _globalOp = globalOp;
            _itemPath = itemPath;
        }

        public object AsyncState
        {
            get
            {
                // Each read builds a new two-item list: index 0 is the operation and index 1 is
                // the path.
                return new List<object> {_globalOp,_itemPath };
            }
        }

        public WaitHandle AsyncWaitHandle
        {
            get { return null; }
        }

        public bool CompletedSynchronously
        {
            get { return false; }
        }

        public bool IsCompleted
        {
            get { return false; }
        }

        public bool IsSuccess { get; set; }
    }
}
