/*
 * Exposes the photo-recovery list to bindings as a VirtualList backed by the paged generator; each
 * read of the property builds a new list and generator.
 */
using System.Runtime.CompilerServices;
using PhotoRecoveryWPF.CustomizedControl;

namespace WPFApp.Virtuallization
{
    public class ViewModel
    {
        public VirtualList<PhotoRecoveryImageList> PagedVirtualListPhotoRecovery
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new VirtualList<PhotoRecoveryImageList>(new PagedPhotoRecoveryObjectGenerator());
            }
        }
    }
}
