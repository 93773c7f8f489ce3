/*
 * Adapts PagedPhotoRecoveryRepository to IObjectGenerator, so a virtualizing list can ask for the
 * item count and get items by index, each served from the repository's page cache.
 */
using System.Runtime.CompilerServices;
using PhotoRecoveryWPF.CustomizedControl;

namespace WPFApp.Virtuallization
{
    public class PagedPhotoRecoveryObjectGenerator : IObjectGenerator<PhotoRecoveryImageList>
    {
        private readonly PagedPhotoRecoveryRepository PagedPhotoRecoveryRepository;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PagedPhotoRecoveryObjectGenerator()
        {
            PagedPhotoRecoveryRepository = new PagedPhotoRecoveryRepository();
            PagedPhotoRecoveryRepository.NumberOfEmployees = System.Convert.ToInt32(PagedPhotoRecoveryRepository.NoofRowCount());
        }

        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Each read reloads the row count, replaces the repository's cache and reloads the
                // current page.
                return PagedPhotoRecoveryRepository.Count();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PhotoRecoveryImageList CreateObject(int index)
        {
            return PagedPhotoRecoveryRepository.GetAt(index);
        }
    }
}
