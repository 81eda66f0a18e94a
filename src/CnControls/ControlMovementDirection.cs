using System;
namespace CnControls
{
    /// <summary>
    /// Flags enum: Both equals Horizontal | Vertical (3), so test a single axis with a bitmask, not
    /// equality.
    /// </summary>
    [Flags]
    public enum ControlMovementDirection
    {
        /// <summary>
        ///     Allows the control to move teh joystick in the horizontal direction only.
        /// </summary>
        Horizontal = 1,

        /// <summary>
        ///     Allows the control to move the joystick in the vertical direction only.
        /// </summary>
        Vertical = 2,


        /// <summary>
        ///     Allows the control to move the joystick in any direction, inluding horizontal and vertical.
        /// </summary>
        Both = Horizontal | Vertical
    }
}
