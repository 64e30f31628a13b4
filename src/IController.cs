/*
 * Input contract for Player: two action buttons, a point for the player to face, and a movement
 * angle, where -1 means no movement.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Authorized_Personnel_Only
{
    interface IController
    {
        bool PrimaryAction();
        bool SecondaryAction();

        Vector2 ControllerLocation();
        float Movement(float rotation);
    }
}
