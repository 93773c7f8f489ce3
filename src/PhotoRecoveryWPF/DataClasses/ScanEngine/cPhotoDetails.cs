namespace PhotoRecoveryWPF.DataClasses.ScanEngine
{
    /// <summary>
    /// Plain data holder. No member checks or derives another, so callers keep the size fields and
    /// image bytes consistent.
    /// </summary>
    public class cPhotoDetails
    {
        public uint PhotoID { get; set; }
        public string PhotoName { get; set; }
        public string FileExtension { get; set; }
        public string Filesize { get; set; }
        public bool select { get; set; }
        public ulong Totsize { get; set; }
        public string CreatedDate { get; set; }
        public byte[] ImageData { get; set; }
    }
}
