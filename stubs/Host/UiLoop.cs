// The one UI thread of the stand-in platform: actions queued from any thread run there in order,
// and it is the thread's SynchronizationContext, so awaits in UI code come back to it.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Host
{
    internal sealed class UiLoop : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private readonly Thread _thread;

        public UiLoop()
        {
            _thread = new Thread(Run) { IsBackground = true, Name = "UI" };
            _thread.Start();
        }

        /// <summary>
        /// Runs on the UI thread whenever the queue has run empty.
        /// </summary>
        public Action Settled { get; set; }

        public bool IsUiThread => Thread.CurrentThread == _thread;

        public void Post(Action action)
        {
            _queue.Add(action);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _queue.Add(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsUiThread)
            {
                d(state);
            }
            else
            {
                Invoke(() => d(state)).Wait();
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        public Task Invoke(Action action)
        {
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(() =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }

        private void Run()
        {
            SetSynchronizationContext(this);
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                Guard(action);
                if (_queue.Count == 0 && Settled != null)
                {
                    Guard(Settled);
                }
            }
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // On UWP an exception that reaches the UI loop ends the app; here it is shown and
                // the loop goes on.
                Console.WriteLine("[Host] unhandled exception on the UI thread: " + e);
            }
        }
    }
}
