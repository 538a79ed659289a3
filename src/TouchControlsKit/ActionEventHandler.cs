/*
 * Callback types for button actions, one taking the current touch phase.
 */
namespace TouchControlsKit
{
    public delegate void ActionAlwaysHandler(TCKTouchPhase touchPhase);

    public delegate void ActionEventHandler();
}
