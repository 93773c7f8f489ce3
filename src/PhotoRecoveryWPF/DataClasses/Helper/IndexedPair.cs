namespace PhotoRecoveryWPF.DataClasses.Helper
{
    /// <summary>
    /// A value with the index it was given (MainWindow.FolderIndexClosure numbers folders with it).
    /// </summary>
    public class IndexedPair<TValue, TIndex>
    {
        public readonly TValue Value;

        public readonly TIndex Index;

        public IndexedPair(TValue value, TIndex index)
        {
            Value = value;
            Index = index;
        }
    }
}
