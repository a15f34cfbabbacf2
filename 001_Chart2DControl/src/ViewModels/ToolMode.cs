/*
 * Three tool modes, numbered implicitly: Results 0, Hand 1, None 2.
 */
namespace Chart2DControl.ViewModels
{
    public enum ToolMode
    {
        Results,
        Hand,
        None
    }
}
