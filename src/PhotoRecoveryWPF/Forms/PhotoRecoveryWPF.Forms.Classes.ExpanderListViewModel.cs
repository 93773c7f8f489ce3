/*
 * Holds one selected item of any type in a private field, exposed through a plain get/set property
 * that raises no change notification, so bound views are not told when it changes.
 */
using System.Windows;
using System.Runtime.CompilerServices;

namespace PhotoRecoveryWPF.Forms
{
    public class ExpanderListViewModel
    {
        object selectedExpander;

        public object SelectedExpander
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return selectedExpander; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { selectedExpander = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpanderListViewModel()
        {
            RuntimeSupport.Initializer.Initialize();
        }
    }
}
