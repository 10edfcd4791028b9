using System;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel;


namespace UserControls
{
    public class ListChangedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Gets or sets Item. single item will be added(if action is ADD) to collection or 
        /// an items will be removed(if action is REMOVE) from collection
        /// </summary>
        public T item { get; set; }

        /// <summary>
        /// Gets or sets collection which will be added or item In COllection
        /// </summary>
        public IEnumerable<T> collection { get; set; }
    }
}
