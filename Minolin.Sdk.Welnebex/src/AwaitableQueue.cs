/*
 * A queue that producers fill with Add or AddRange and close with TaskComplete, read either by
 * awaiting it or by enumerating it on a blocking thread. An await resumes once an item is queued
 * or the queue is closed, and GetResult then dequeues into the current value. MoveNext does the
 * same, but blocks on a lazily created reset event instead. Add, AddRange and TaskComplete wake
 * whichever waiter is set, the stored continuation first. An exception given to SetException is
 * rethrown only after the queue is drained.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Minolin.Sdk.Welnebex
{
	internal class AwaitableQueue<T> : IAwaiterCollection<T>, IEnumerator<T>
	{
		private ConcurrentQueue<T> prvQueue;
		/// <summary>
		/// Holds at most one pending await continuation; Interlocked.Exchange takes it out so only
		/// one caller runs it.
		/// </summary>
		private Action prvCountnute = null;
		/// <summary>
		/// Captured in OnCompleted; when set, continuations are posted to it rather than run on the
		/// thread pool or inline.
		/// </summary>
		private volatile SynchronizationContext prvContext = null;
		/// <summary>
		/// Created by the first MoveNext that finds the queue empty; producers Set it to wake that
		/// thread.
		/// </summary>
		private ManualResetEventSlim prvResetEvent = null;
		private T prvLastValue;
		private volatile bool prvIsRunning;
		private volatile Exception prvException;

		public AwaitableQueue()
		{
			prvQueue = new ConcurrentQueue<T>();
			prvIsRunning = true;
			prvException = null;
		}

		/// <summary>
		/// prvIsRunning stays false here, so the queue starts closed: readers get the given items
		/// and then end.
		/// </summary>
		public AwaitableQueue(IEnumerable<T> enumerable)
		{
			prvException = null;
			prvQueue = new ConcurrentQueue<T>();

			foreach (var index in enumerable)
				prvQueue.Enqueue(index);
		}

		public void Add(T item)
		{
			prvQueue.Enqueue(item);

			if (prvIsRunning)
				if (prvCountnute != null)
				{
					if (prvContext != null)
					{
						// If producers race, only the one whose Exchange gets the continuation
						// resumes the awaiter.
						var login = Interlocked.Exchange(ref prvCountnute, null);
						prvContext.Post((n) => login?.Invoke(), null);
					}
					else
					{
						var login = Interlocked.Exchange(ref prvCountnute, null);

						ThreadPool.QueueUserWorkItem((n) =>
						{
							login?.Invoke();
						});
					}
				}
				else if (prvResetEvent != null)
					prvResetEvent.Set();
		}

		public void AddRange(IEnumerable<T> enumerable)
		{

			foreach (var index in enumerable)
				prvQueue.Enqueue(index);

			if (prvIsRunning)
				if (prvCountnute != null)
				{
					if (prvContext != null)
					{
						var login = Interlocked.Exchange(ref prvCountnute, null);
						prvContext.Post((n) => login?.Invoke(), null);
					}
					else
					{
						var login = Interlocked.Exchange(ref prvCountnute, null);
						// Unlike Add, this runs the continuation inline on the producer's thread
						// when no context was captured.
						login?.Invoke();
					}
				}
				else if (prvResetEvent != null)
					prvResetEvent.Set();
		}

		public void TaskComplete()
		{
			if (prvIsRunning)
			{
				prvIsRunning = false;
				if (prvCountnute != null)
				{
					if (prvContext != null)
					{
						var login = Interlocked.Exchange(ref prvCountnute, null);

						prvContext.Post((n) => (n as Action)?.Invoke(), login);
					}
					else
					{
						var login = Interlocked.Exchange(ref prvCountnute, null);
						login?.Invoke();
					}
				}
				else if (prvResetEvent != null)
					prvResetEvent.Set();
			}
		}

		public bool IsAwaitable => prvIsRunning;

		public void SetException(Exception exception)
		{
			prvException = exception;
		}

		IAwaiterCollection<T> IAwaiterCollection<T>.GetAwaiter()
		{
			return this;
		}

		void INotifyCompletion.OnCompleted(Action continuation)
		{
			if (continuation == null)
				throw new ArgumentNullException("continuation action can not be null");

			// Only one awaiter at a time is supported; a second await while one is pending throws.
			if (prvCountnute != null)
				throw new ArgumentNullException("Dont Use to await");

			Interlocked.Exchange(ref prvContext, SynchronizationContext.Current);
			Interlocked.Exchange(ref prvCountnute, continuation);

			// Re-checks after storing the continuation so an item or close that came in meanwhile
			// is not missed; the Exchange stops a producer from also running it.
			if (!prvIsRunning || !prvQueue.IsEmpty)
			{
				var login = Interlocked.Exchange(ref prvCountnute, null);
				login?.Invoke();
			}
		}

		bool IAwaiterCollection<T>.IsCompleted => !prvIsRunning || !prvQueue.IsEmpty;
		/// <summary>
		/// True means an item is now in Current; false means the queue is closed and empty, after
		/// any stored exception is rethrown.
		/// </summary>
		bool IAwaiterCollection<T>.GetResult()
		{
			if (prvQueue.TryDequeue(out prvLastValue))
				return true;
			ThrowIfFaulted();
			return false;
		}

		private void ThrowIfFaulted()
		{
			var exception = prvException;
			if (exception != null)
				ExceptionDispatchInfo.Capture(exception).Throw();
		}

		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			return this;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this;
		}

		public T Current => prvLastValue;
		object IEnumerator.Current => prvLastValue;
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			do
			{
				if (!prvQueue.IsEmpty)
				{
					return prvQueue.TryDequeue(out prvLastValue);
				}
				else if (prvIsRunning)
				{
					// CompareExchange keeps the first event if two threads create one at once.
					Interlocked.CompareExchange(ref prvResetEvent, new ManualResetEventSlim(false), null);
					// Re-checks so a producer that added or closed before the event existed does
					// not leave this thread waiting forever.
					if (prvIsRunning && prvQueue.IsEmpty)
						prvResetEvent.Wait();
					// Reset so the next wait on an empty queue blocks again.
					prvResetEvent.Reset();
					if (!prvIsRunning && prvQueue.IsEmpty)
					{
						ThrowIfFaulted();
						return false;
					}

					if (prvQueue.TryDequeue(out prvLastValue))
						return true;
				}

			} while (prvIsRunning);

			// Reached after the queue is closed; the stored exception surfaces only once nothing
			// is left to read.
			if (prvQueue.IsEmpty)
				ThrowIfFaulted();
			return !prvQueue.IsEmpty;
		}

		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}
	}
}
