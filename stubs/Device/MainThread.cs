// The phone's main thread: one thread with its own SynchronizationContext queue. All app work runs
// here. Idle means: nothing queued or running, no HTTP request in flight and no async void handler
// (button and command handlers) still running.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Xamarin.Android.Net;

namespace DeviceStandIn
{
    sealed class MainThread : SynchronizationContext, IDisposable
    {
        // An async void handler that waits this long with nothing else to do is taken as parked.
        static readonly TimeSpan ParkedAfter = TimeSpan.FromSeconds(10);

        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread thread;
        int pending, handlers;

        public Action<Exception> Crashed { get; set; }

        public MainThread()
        {
            thread = new Thread(Loop) { Name = "main", IsBackground = true };
            thread.Start();
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            Interlocked.Increment(ref pending);
            try { queue.Add((d, state)); }
            catch (InvalidOperationException) { } // the phone is off: late work is dropped
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == thread)
                d(state);
            else
                Invoke(() => d(state));
        }

        public override SynchronizationContext CreateCopy() => this;
        public override void OperationStarted() => Interlocked.Increment(ref handlers);
        public override void OperationCompleted() => Interlocked.Decrement(ref handlers);

        // Runs action on the main thread and waits for it (not for the work it starts).
        public void Invoke(Action action)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(_ =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                }, null);
                done.Wait();
            }
            if (error != null)
                throw new InvalidOperationException(error.Message, error);
        }

        public void WaitIdle()
        {
            var quietSince = DateTime.UtcNow;
            int lastPending = -1, lastHandlers = -1;
            while (true)
            {
                int p = Volatile.Read(ref pending), h = Volatile.Read(ref handlers), http = AndroidClientHandler.RequestsInFlight;
                if (p == 0 && http == 0 && (h == 0 || DateTime.UtcNow - quietSince > ParkedAfter))
                    return;
                if (p != lastPending || h != lastHandlers || http > 0)
                    quietSince = DateTime.UtcNow;
                (lastPending, lastHandlers) = (p, h);
                Thread.Sleep(1);
            }
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (d, state) in queue.GetConsumingEnumerable())
            {
                try { d(state); }
                catch (Exception e) { Crashed?.Invoke(e); }
                finally { Interlocked.Decrement(ref pending); }
            }
        }

        public void Dispose() => queue.CompleteAdding();
    }
}
