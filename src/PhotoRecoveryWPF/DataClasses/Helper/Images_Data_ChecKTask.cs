namespace PhotoRecoveryWPF.DataClasses.Helper
{
    /// <summary>
    /// One item's decode results while ProcessRecoveredPhotos builds its preview: the WPF preview
    /// and the GDI+ bitmap it may come from.
    /// </summary>
    public class Images_Data_ChecKTask
    {
        public System.Windows.Media.ImageSource Images_Data;
        public System.Drawing.Bitmap bmap;
    }
}
