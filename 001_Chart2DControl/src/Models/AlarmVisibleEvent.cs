/*
 * Names the eight alarm lines whose legend checkboxes toggle visibility.
 */
namespace Chart2DControl.Models
{
    public enum AlarmVisibleEvent
    {
        YLow,
        YHigh,
        Y2Low,
        Y2HIgh,

        YLow2,
        YHigh2,
        Y2Low2,
        Y2High2
    }
}
