/*
 * Wraps a raw window handle, given as a 64-bit number, so it can be passed wherever Windows Forms
 * expects an IWin32Window.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PhotoRecoveryWPF.DataClasses.Helper
{
    public class ParentWndWrapper : IWin32Window
    {
        nint m_handle;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParentWndWrapper(long pParent)
        {
            m_handle = new IntPtr(pParent);
        }

        public nint Handle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_handle; }
        }
    }
}
