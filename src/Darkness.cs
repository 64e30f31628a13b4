/*
 * Keeps a grid of dark cells 10 pixels apart that covers the screen, scrolls with the player and
 * is shaded by the game's light sources. Cells are stored row by row at index row * columns +
 * column, which Update relies on. Each Update shifts every cell by the player's movement, wraps
 * edge rows and columns to the opposite side, then has every cell recompute its alpha.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using System.Linq;

namespace Authorized_Personnel_Only{
    class Darkness{
        private Game1 Game;
        internal List<DarkCell> cellsList = new List<DarkCell>();
        internal Texture2D cellImage;
        private int rows;
        private int columns;
 
        internal Darkness(Game1 MainGame, Texture2D Image, int Width, int Height){
            Game = MainGame;

            cellImage = Image;
            // Height 600 gives 62 rows at Y -10 to 600, one row past each screen edge.
            rows = Height / 10 + 2;
            columns =  Width / 10 + 2;

            for (int a = 0; a < rows; a++)
                for (int b = 0; b < columns; b++)
                    cellsList.Add(new DarkCell(new Vector2(10 * b - 10, 10 * a -10 ), a, b));
        }

        internal void Update(){
            //Moves the darkness with respect to the player.
            for(int a = 0; a < cellsList.Count(); a++)
                cellsList[a].location += Game.playerMovement;

            //Puts cells that go out of reach to their proper place when required.
            for(int a = 0; a < rows; a++){
                // A row above Y -15 jumps down one grid height, e.g. with 62 rows from -16 to 604;
                // replacement cells start opaque until SetTransparency runs below.
                if(cellsList[a * columns].location.Y < -15){
                    for (int b = 0; b < columns; b++)
                        cellsList[a * columns + b] = new DarkCell(new Vector2(cellsList[a * columns + b].location.X, cellsList[a * columns + b].location.Y + (10 * rows)), a, b);
                }else if(cellsList[a * columns].location.Y > (rows - 2) * 10 + 15){
                    for (int b = 0; b < columns; b++)
                        cellsList[a * columns + b] = new DarkCell(new Vector2(cellsList[a * columns + b].location.X, cellsList[a * columns + b].location.Y - (10 * rows)), a, b);
                }
            }

            // Columns are tested through their cell in row 0 and wrapped by the full grid width
            // the same way.
            for (int a = 0; a < columns; a++){
                if (cellsList[a].location.X < -15){
                    for (int b = 0; b < rows; b++)
                        cellsList[b * columns + a] = new DarkCell(new Vector2(cellsList[b * columns + a].location.X + (10 * columns), cellsList[b * columns + a].location.Y), b, a);
                }else if(cellsList[a].location.X > (columns - 2) * 10 + 15){
                    for (int b = 0; b < rows; b++)
                        cellsList[b * columns + a] = new DarkCell(new Vector2(cellsList[b * columns + a].location.X - (10 * columns), cellsList[b * columns + a].location.Y), b, a);
                }
            }

            //Call cells to update their transparency with respect to the lightSources that exist in the game.
            for (int a = 0; a < cellsList.Count(); a++){
                cellsList[a].SetTransparency(Game.lightSources);
            }
        }
    }
}
