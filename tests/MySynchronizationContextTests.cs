/*
 * Checks that Send and Post, both called from a worker thread, run their callbacks on the thread
 * that created MySynchronizationContext and runs the message loop.
 */
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace IXVANOR.Cam.GenericCamUI.Helpers.Tests
{
    public class MySynchronizationContextTests
    {
        [Fact]
        public void SendAndPostRunOnTheMessageLoopThread()
        {
            MySynchronizationContext context = null;
            var ready = new ManualResetEventSlim();
            var uiThread = new Thread(() =>
            {
                context = new MySynchronizationContext();
                ready.Set();
                Application.Run();
            });
            // The loop thread is STA, as Windows Forms message loops require.
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
            // Waits until the context exists, so the worker never reads a null field.
            ready.Wait();

            var sentOn = -1;
            var postedOn = -1;
            var posted = new ManualResetEventSlim();
            var worker = new Thread(() =>
            {
                context.Send(_ => sentOn = Thread.CurrentThread.ManagedThreadId, null);
                context.Post(_ =>
                {
                    postedOn = Thread.CurrentThread.ManagedThreadId;
                    posted.Set();
                }, null);
            });
            worker.Start();
            worker.Join();
            Assert.True(posted.Wait(10000));
            // Exiting from the loop thread itself ends Application.Run, so Join returns.
            context.Send(_ => Application.ExitThread(), null);
            uiThread.Join();

            Assert.Equal(uiThread.ManagedThreadId, sentOn);
            Assert.Equal(uiThread.ManagedThreadId, postedOn);
        }
    }
}
