namespace AdornedControl
{
    /// <summary>
    /// The name the result list uses; the control itself is PhotoRecoveryWPF.CustomizedControl.AdornedControl.
    /// </summary>
    public class AdornedControl : PhotoRecoveryWPF.CustomizedControl.AdornedControl
    {
    }
}
