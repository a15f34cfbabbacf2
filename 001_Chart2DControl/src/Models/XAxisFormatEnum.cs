/*
 * Numbered x-axis format choices, from Auto at zero to Event at eight.
 */
namespace Chart2DControl.Models
{
    public enum XAxisFormatEnum
    {
        Auto = 0,
        None = 1,
        Numeric = 2,
        Seconds = 3,
        Hours = 4,
        Days = 5,
        Months = 6,
        Date = 7,
        Event = 8
    }
}
