// Stand-in for a platform's UI thread, shared by the Android and WinRT stand-ins: a single-threaded
// SynchronizationContext that runs on the thread that calls Run, so that await continuations come
// back to it, and that counts the async operations started on it.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Stubs
{
	public class UiThread : SynchronizationContext
	{
		readonly BlockingCollection<Action> posted = new BlockingCollection<Action>();
		int operations;

		public override void Post(SendOrPostCallback d, object state) => posted.Add(() => d(state));

		public override void OperationStarted() => Interlocked.Increment(ref operations);

		public override void OperationCompleted() => Interlocked.Decrement(ref operations);

		/// <summary>
		/// Runs the action on this thread, then what is posted back to it, until every operation
		/// started on it is done and nothing waits to run.
		/// </summary>
		public void Run(Action action)
		{
			var previous = Current;
			SetSynchronizationContext(this);
			try
			{
				action();
				while (Volatile.Read(ref operations) > 0 || posted.Count > 0)
				{
					posted.Take()();
				}
			}
			finally
			{
				SetSynchronizationContext(previous);
			}
		}
	}
}
