/*
 * Groups the unmanaged pointers used in native SDK calls so they can all be released at once. A
 * scope comes from Begin; memory it allocates (raw buffers, ANSI or Unicode strings) is freed with
 * FreeHGlobal, while pointers registered with SetIntPtr are handed to the SDK's BS2_ReleaseObject.
 * Every method that adds a pointer throws ObjectDisposedException once disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Minolin.Utility.Fingerprint.Suprema
{
	public class UnmanagedMemoryScope : IDisposable
	{
		[DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_ReleaseObject", CallingConvention = CallingConvention.Cdecl)]
		private static extern void Release(IntPtr Object);

		private List<StatePointer> prvPointers;
		private struct StatePointer
		{
			internal IntPtr Pointer;
			/// <summary>
			/// Left false by SetIntPtr, which sends the pointer to the SDK release instead of
			/// FreeHGlobal.
			/// </summary>
			internal bool SelfCreate;
		}

		private bool prvIsDisposed = false;

		public static UnmanagedMemoryScope Begin()
		{
			var ret = new UnmanagedMemoryScope();
			return ret;
		}

		private UnmanagedMemoryScope()
		{
			prvPointers = new List<StatePointer>();
		}

		internal IntPtr GetIntPtr(int length)
		{
			if (prvIsDisposed) throw new ObjectDisposedException("Already diposed");

			// A length of zero or less allocates nothing and records nothing, returning
			// IntPtr.Zero.
			if (length > 0)
			{
				var ret = Marshal.AllocHGlobal(length);
				var ptr = new StatePointer();
				ptr.Pointer = ret;
				ptr.SelfCreate = true;
				this.prvPointers.Add(ptr);
				return ret;
			}
			else
				return IntPtr.Zero;
		}

		internal void SetIntPtr(IntPtr intPtr)
		{
			if (prvIsDisposed) throw new ObjectDisposedException("Already diposed");

			var ptr = new StatePointer();
			ptr.Pointer = intPtr;
			this.prvPointers.Add(ptr);
		}

		internal IntPtr StringToHGlobalAnsi(string data)
		{
			if (prvIsDisposed) throw new ObjectDisposedException("Already diposed");

			var ret = Marshal.StringToHGlobalAnsi(data);
			var ptr = new StatePointer();
			ptr.Pointer = ret;
			ptr.SelfCreate = true;
			this.prvPointers.Add(ptr);
			return ret;
		}

		internal IntPtr StringToHGlobalUni(string data)
		{
			if (prvIsDisposed) throw new ObjectDisposedException("Already diposed");

			var ret = Marshal.StringToHGlobalUni(data);
			var ptr = new StatePointer();
			ptr.Pointer = ret;
			ptr.SelfCreate = true;
			this.prvPointers.Add(ptr);
			return ret;
		}

		/// <summary>
		/// Execute dispose function, don't use directly, I suggest use "using" for block this object or use
		/// </summary>
		public void Dispose()
		{
			if (!prvIsDisposed)
			{
				// Set before freeing, so a second call, such as the finalizer after an explicit
				// Dispose, does nothing.
				prvIsDisposed = true;

				foreach (var item in this.prvPointers)
				{
					if (item.SelfCreate)
					{
						// Exceptions are swallowed so one failed release does not stop the rest of
						// the list from being released.
						try
						{
							Marshal.FreeHGlobal(item.Pointer);
						}
						catch
						{
						}
					}
					else
					{
						try
						{
							Release(item.Pointer);
						}
						catch
						{
						}
					}
				}
				this.prvPointers.Clear();
			}
		}

		~UnmanagedMemoryScope()
		{
			Dispose();
		}
	}
}
