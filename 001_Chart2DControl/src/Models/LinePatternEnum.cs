/*
 * Numbered stroke patterns; Legend gives Solid and None no dash array.
 */
namespace Chart2DControl.Models
{
    public enum LinePatternEnum
    {
        Solid = 1,
        Dash = 2,
        Dot = 3,
        DashDot = 4,
        None = 5,
        Dash2 = 6,
        DashDot2 = 7
    }
}
