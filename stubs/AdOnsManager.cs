// Stand-in for the licence registration of the add-on controls library the results list was built
// with. The library is not in the tree and its licence key is not in the code; the list here uses
// plain WPF controls, so there is nothing to register.
public static class AdOnsManager
{
    public static void RegisterLicense()
    {
    }
}
