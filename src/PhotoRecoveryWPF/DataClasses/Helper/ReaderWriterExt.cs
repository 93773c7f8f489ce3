/*
 * Extension helpers for locks, UI threading and lists. Read wraps a ReaderWriterLockSlim in a
 * disposable scope for a using block; the scope takes the lock when it is created and releases it
 * when disposed. SafeExitWriteLock releases the write lock only when it is held. The remaining
 * methods run an action on a control's thread, copy a list into a DataTable and sort a list in
 * place by a selected key.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PhotoRecoveryWPF.DataClasses.Helper
{
    public static class ReaderWriterExt
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IDisposable Read(this ReaderWriterLockSlim obj)
        {
            return new LockScope(obj);
        }

        private sealed class LockScope : IDisposable
        {
            private ReaderWriterLockSlim theLock;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public LockScope(ReaderWriterLockSlim _lock)
            {
                theLock = _lock;
                // The scope enters the write lock, not the read lock, so a using (x.Read()) block
                // excludes all other readers and writers until it is disposed.
                _lock.EnterWriteLock();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Dispose()
            {
                // Clearing the field makes a second Dispose do nothing instead of exiting the lock
                // again.
                if (theLock != null) { theLock.ExitWriteLock(); theLock = null; }
            }
        }
    }

    public static class ExtensionMethods
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SafeExitWriteLock(this ReaderWriterLockSlim LockSlim)
        {
            // IsWriteLockHeld checks the calling thread, so this releases only a lock that this
            // thread holds and otherwise does nothing instead of throwing.
            if (LockSlim.IsWriteLockHeld)
            {
                LockSlim.ExitWriteLock();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UIThread(this Control @this, Action code)
        {
            // A null or disposed control drops the action without running it.
            if (@this == null || @this.IsDisposed)
                return;

            if (@this.InvokeRequired)
            {
                // Invoke blocks until the action has finished on the control's thread.
                @this.Invoke(code);
            }
            else
            {
                code.Invoke();
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Data.DataTable ToDataTable<T>(this IList<T> data)
        {
            System.ComponentModel.PropertyDescriptorCollection properties =
               System.ComponentModel.TypeDescriptor.GetProperties(typeof(T));
            System.Data.DataTable table = new System.Data.DataTable();
            for (int i = 0; i < properties.Count; i++)
            {
                System.ComponentModel.PropertyDescriptor prop = properties[i];
                // Nullable property types are unwrapped, so an int? property becomes an int
                // column.
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            object[] values = new object[properties.Count];
            foreach (T item in data)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = properties[i].GetValue(item);
                }
                table.Rows.Add(values);
            }
            return table;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Sort<TSource, TValue>(this List<TSource> source, Func<TSource, TValue> selector)
        {
            var comparer = Comparer<TValue>.Default;
            source.Sort((x, y) => comparer.Compare(selector(x), selector(y)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SortDescending<TSource, TValue>(this List<TSource> source, Func<TSource, TValue> selector)
        {
            var comparer = Comparer<TValue>.Default;
            // Swapping x and y reverses the order, so keys 1, 3, 2 sort as 3, 2, 1.
            source.Sort((x, y) => comparer.Compare(selector(y), selector(x)));
        }
    }
}
