/*
 * Shared enums for touch phase, axis choice, d-pad arrows and update timing.
 */
namespace TouchControlsKit
{
    public enum TCKTouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        NoTouch
    }

    public enum AxisType
    {
        X,
        Y
    }

    public enum DPadArrowType
    {
        none,
        UP,
        DOWN,
        LEFT,
        RIGHT
    }

    public enum UpdateType
    {
        Update,
        /// <summary>
        /// The value 1 is skipped, so Update is 0 and LateUpdate starts at 2.
        /// </summary>
        LateUpdate = 2,
        FixedUpdate = 3,
        OFF = 4
    }
}
