/*
 * Draws one frame in layers: background tiles, then player entities, then the darkness grid, whose
 * cell alpha decides how much shows through. Each layer has its own Begin/End pair, and default
 * sorting draws in call order, so call order is stacking order.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Linq;

namespace Authorized_Personnel_Only{
    class GameRenderer : IRenderer{
        public void Draw(SpriteBatch spriteBatch, Game1 Game){

            DrawBackground(spriteBatch, Game.background);

            for(int a = 0; a < Game.entities.Count(); a++){
                if(Game.entities[a].entityType == EntityType.player)
                    DrawPlayer(spriteBatch, Game.entities[a] as Player);
            }

            DrawDarkness(spriteBatch, Game.darkness);
        }

        private void DrawBackground(SpriteBatch spriteBatch, IBackground background){
            spriteBatch.Begin();
            for (int a = 0; a < background.Rows; a++)
                for (int b = 0; b < background.Columns; b++){

                        // Tiles are stored row by row and placed at the origin plus column times
                        // tile width and row times tile height.
                        spriteBatch.Draw(background.BackgroundImages[a * background.Columns + b], new Vector2(background.Origin.X + (b * background.BackgroundImages[a * background.Columns + b].Width), background.Origin.Y + (a * background.BackgroundImages[a * background.Columns + b].Height)), Color.White);

                }
            spriteBatch.End();
        }

        private void DrawPlayer(SpriteBatch spriteBatch, Player player){
            spriteBatch.Begin();
            // Arms go first so the body covers them; origin 175,175 is the centre of a 350-pixel
            // frame, so each layer is centred on and turns about the player location.
            spriteBatch.Draw(player.rightArmImage ,new Rectangle((int)player.Location.X, (int)player.Location.Y, 350, 350), CreateSourceRectangle(player.rightArmImage, player.currentFrameRightArm), Color.White, player.Rotation - MathHelper.ToRadians(90), new Vector2(175,175), SpriteEffects.None, 1);
            spriteBatch.Draw(player.leftArmImage, new Rectangle((int)player.Location.X, (int)player.Location.Y, 350, 350), CreateSourceRectangle(player.leftArmImage, player.currentFrameLeftArm), Color.White, player.Rotation - MathHelper.ToRadians(90), new Vector2(175, 175), SpriteEffects.None, 1);
            spriteBatch.Draw(player.bodyImage, new Rectangle((int)player.Location.X, (int)player.Location.Y, 350, 350), CreateSourceRectangle(player.bodyImage, player.currentFrameBody), Color.White, player.Rotation - MathHelper.ToRadians(90), new Vector2(175, 175), SpriteEffects.None, 1);
            spriteBatch.End();
        }

        private void DrawDarkness(SpriteBatch spriteBatch, Darkness darkness){
            spriteBatch.Begin();
            for (int a = 0; a < darkness.cellsList.Count(); a++){
                // Half the side: a 200-pixel texture at size 0.05 gives 5, a 10-pixel square
                // centred on the cell.
                float size = darkness.cellImage.Width * darkness.cellsList[a].size / 2;
                spriteBatch.Draw(darkness.cellImage, new Rectangle((int)darkness.cellsList[a].location.X - (int)size, (int)darkness.cellsList[a].location.Y - (int)size, (int)(size) * 2, (int)(size) * 2), darkness.cellsList[a].color);
            }
            spriteBatch.End();
        }

        private Rectangle CreateSourceRectangle(Texture2D textureAtlas ,int currentFrame){
            int frameSize = 350;

            // A 1050-wide atlas holds 3 frames per row, so frame 4 maps to column 1, row 1, source
            // (350, 350); atlases narrower than 350 make this divide by zero.
            int frameI = currentFrame % (textureAtlas.Width / frameSize);
            int frameJ = currentFrame / (textureAtlas.Width / frameSize);

            return new Rectangle(frameSize * frameI, frameSize * frameJ, frameSize, frameSize);
        }
    }
}
