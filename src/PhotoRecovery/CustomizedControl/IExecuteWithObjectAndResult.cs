/*
 * Contract for calling with one object argument and getting an object back.
 */
namespace PhotoRecovery.CustomizedControl
{
    public interface IExecuteWithObjectAndResult
    {
        object ExecuteWithObject(object parameter);
    }
}
