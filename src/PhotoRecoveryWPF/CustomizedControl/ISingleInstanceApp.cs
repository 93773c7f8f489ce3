/*
 * Contract for handing a list of command-line arguments to the app, returning a bool.
 */
using System.Collections.Generic;

namespace PhotoRecoveryWPF.CustomizedControl
{
    public interface ISingleInstanceApp
    {
        bool SignalExternalCommandLineArgs(IList<string> args);
    }
}
