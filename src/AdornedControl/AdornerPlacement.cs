/*
 * Declares the two adorner placement values, Inside (0) and Outside (1).
 */
namespace AdornedControl
{
    public enum AdornerPlacement
    {
        Inside,
        Outside
    }
}
