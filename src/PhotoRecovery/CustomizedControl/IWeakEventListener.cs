/*
 * Contract for a listener held through a WeakReference, receiving events with their manager type.
 */
using System;

namespace PhotoRecovery.CustomizedControl
{
    public interface IWeakEventListener
    {
        WeakReference InstanceReference { get; }

        bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e);
    }
}
