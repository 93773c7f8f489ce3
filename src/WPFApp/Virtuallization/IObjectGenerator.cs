namespace WPFApp.Virtuallization
{
    /// <summary>
    /// Supplies items on demand so a virtualized list creates only the rows it shows.
    /// </summary>
    public interface IObjectGenerator<T>
    {
        int Count
            //Get the no of records count
        { get; }

        T CreateObject(int index);
        //Used to create the object for this index
    }
}
