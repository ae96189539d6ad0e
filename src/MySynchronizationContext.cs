/*
 * Wraps a WindowsFormsSynchronizationContext and forwards every override to it, so Post and Send
 * callbacks are marshalled the way the Windows Forms context does it. Only ToString differs,
 * returning "Wrapped".
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace IXVANOR.Cam.GenericCamUI.Helpers
{
    public class MySynchronizationContext : SynchronizationContext
    {
        /// <summary>
        /// Created when the wrapper is constructed, so it binds to the thread that builds the
        /// wrapper, normally the UI thread.
        /// </summary>
        private readonly SynchronizationContext _synchronizationContext = new WindowsFormsSynchronizationContext();

        public override SynchronizationContext CreateCopy()
        {
            // Returns a copy of the inner context rather than a new wrapper, so copies are plain
            // WindowsFormsSynchronizationContext objects.
            return _synchronizationContext.CreateCopy();
        }

        public override bool Equals(object obj)
        {
            return _synchronizationContext.Equals(obj);
        }

        public override int GetHashCode()
        {
            return _synchronizationContext.GetHashCode();
        }

        public override void OperationCompleted()
        {
            _synchronizationContext.OperationCompleted();
        }

        public override void OperationStarted()
        {
            _synchronizationContext.OperationStarted();
        }

        public override void Post(SendOrPostCallback sendOrPostCallback, object state)
        {
            _synchronizationContext.Post(sendOrPostCallback, state);
        }

        public override void Send(SendOrPostCallback sendOrPostCallback, object state)
        {
            _synchronizationContext.Send(sendOrPostCallback, state);
        }

        public override string ToString()
        {
            return "Wrapped";
        }

        public override int Wait(IntPtr[] waitHandles, bool waitAll, int millisecondsTimeout)
        {
            return _synchronizationContext.Wait(waitHandles, waitAll, millisecondsTimeout);
        }
    }
}
