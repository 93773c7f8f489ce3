// STAND-IN, not the program's own code. The program reads its texts from a hidden string table
// through the accessors below; neither the table nor its decoder is in the source. This stand-in
// decodes nothing and holds no text of the program: for an id it returns the id's digits (for a
// key, the key), so that different ids stay different and the code around each call runs.
// All accessor names hand on to the one method HiddenString.Get.

internal static class HiddenString
{
    public static string Get(int id)
    {
        return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string Get(string key)
    {
        return key;
    }
}

public static class taYW6vNxO9LATrviI0g
{
    // Not static, so that cGlobal can reach the accessor under its own name (cGlobal.resFile).
    public class gNb2p1N9EBXoBPSNNou
    {
        public static string QcESjueEjB(int id) { return HiddenString.Get(id); }
    }
}

public static class StringTable
{
    public static string Get(int id) { return HiddenString.Get(id); }
}

public static class EncodedStrings
{
    public static string Get(int id) { return HiddenString.Get(id); }
}

public static class LookupTable
{
    public static string GetString(int id) { return HiddenString.Get(id); }
}

public static class CharacterSetCs
{
    public static string GetString(int id) { return HiddenString.Get(id); }
}

public static class cf5
{
    public static string ff(string key) { return HiddenString.Get(key); }
}

namespace PublicFunctions
{
    public static class PublicFunctions
    {
        public static string ReturnMessageString(int id) { return HiddenString.Get(id); }
    }
}

namespace StringProtection
{
    public static class StringDecoder
    {
        public static string Decode(int id) { return HiddenString.Get(id); }
    }
}
