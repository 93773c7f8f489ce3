/*
 * Contract: run with an object argument, expose Target, support MarkForDeletion.
 */
namespace PhotoRecovery.CustomizedControl
{
    public interface IExecuteWithObject
    {
        object Target { get; }
        void ExecuteWithObject(object parameter);
        void MarkForDeletion();
    }
}
