/*
 * Phases of a button action, from Down through Click.
 */
namespace TouchControlsKit
{
    public enum ActionPhase
    {
        Down,
        Pressed,
        Up,
        Click
    }
}
