/*
 * Captures the Dispatcher of the constructing thread and raises ListChanged through it, so list
 * changes made on other threads reach bound handlers on that thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;

namespace Omron.FQDotNet
{
    public class SafeBindingList<T> : BindingList<T>
    {
        Dispatcher dispatch;

        public SafeBindingList()
        {
            this.dispatch = Dispatcher.CurrentDispatcher;
        }
        public SafeBindingList(IList<T> list)
            : base(list)
        {
            this.dispatch = Dispatcher.CurrentDispatcher;
        }

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            // BeginInvoke queues the event and returns at once, so handlers run after the changing
            // call has finished.
            dispatch.BeginInvoke(new Action<ListChangedEventArgs>(base.OnListChanged), e);
        }
        protected override void OnAddingNew(AddingNewEventArgs e)
        {
            // AddNew reads e.NewObject as soon as this returns, so the handlers run now.
            base.OnAddingNew(e);
        }
    }
}
