// STAND-IN, not the program's own code: the obfuscator's runtime hooks, called at start-up and
// before engine calls. The obfuscator's runtime is not in the source; these do nothing.

namespace RuntimeSupport
{
    public static class Initializer
    {
        public static void Initialize() { }
    }
}

public static class AXShf0Nk8478VxrjMEk
{
    public static class GNTdutNRMfHwYAXnkhL
    {
        public static void nMDWImPzMtlfl() { }
    }
}
