/*
 * Describes a backdrop as a grid of textures anchored at an origin. StandardBackground supplies a
 * single 1×1 tile from content, and Game1 adds each frame's playerMovement to its Origin so the
 * backdrop scrolls while the player stays put.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Authorized_Personnel_Only
{
    interface IBackground
    {
        List<Texture2D> BackgroundImages { get; }

        int Columns { get; }

        int Rows { get; }

        Vector2 Origin { get; set; }
    }

    class StandardBackground : IBackground
    {
        Game1 game;
        Vector2 location;

        internal StandardBackground(Game1 Game, Vector2 Location)
        {
            game = Game;
            location = Location;
        }
        public List<Texture2D> BackgroundImages
        {
            get
            {
                // Builds a new one-element list on every read; repeated Load calls for the same
                // asset name are served from the content manager's cache.
                List<Texture2D> backgroundImages = new List<Texture2D>();
                backgroundImages.Add(game.Content.Load<Texture2D>("BackgroundTest"));

                return backgroundImages;
            }
        }

        public Vector2 Origin
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        public int Columns
        {
            get { return 1; }
        }

        public int Rows
        {
            get { return 1; }
        }
    }
}
