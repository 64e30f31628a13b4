/*
 * Draws Game1's current state with a SpriteBatch once per Draw call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Authorized_Personnel_Only
{
    interface IRenderer
    {
        void Draw(SpriteBatch spriteBatch, Game1 Game);
    }
}
