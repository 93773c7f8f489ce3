using System;
using System.IO;

/// <summary>
/// Writes the stored bytes of a found photo to a file: true when written, false when the bytes
/// are missing or the file can't be written. The same helper is reached as cFileHelper,
/// PRImageListManager.PRImageListData, helper_IO and sw_.
/// </summary>
public static class FileWriter
{
    public static bool WriteAllBytes(string path, byte[] bytes)
    {
        if (bytes == null || bytes.Length == 0)
        {
            return false;
        }
        try
        {
            File.WriteAllBytes(path, bytes);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}

public static class PRImageListManager
{
    public static class PRImageListData
    {
        public static bool mSavePhotoFilefromByteArray(string path, byte[] bytes) { return FileWriter.WriteAllBytes(path, bytes); }
    }
}

public static class helper_IO
{
    public static bool WriteBytesToFile(string path, byte[] bytes) { return FileWriter.WriteAllBytes(path, bytes); }
}

public static class sw_
{
    public static bool saveDataBasedTOFileSignature_JPEGInc(string path, byte[] bytes) { return FileWriter.WriteAllBytes(path, bytes); }
}
