/*
 * Reads mouse buttons and position and turns WASD keys into a movement angle. Movement adds a
 * fixed offset to the given facing, W 0, D 90, S 180 and A 270 degrees, rather than naming a
 * screen direction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Authorized_Personnel_Only{
    class KeyboardController : IController{
        //The action the player has chosen; primary being the left mouse button.
        public bool PrimaryAction(){

            //return if the player has clicked the left mouse button.
            if (Mouse.GetState().LeftButton == ButtonState.Pressed)
               return true;
            else
                return false;
        }

        //The action the player has chosen; secondary being the right mouse button.
        public bool SecondaryAction(){
            if (Mouse.GetState().RightButton == ButtonState.Pressed)
               return true;
            else
                return false;
        }

        /// <summary>
        /// The mouse position relative to the game window.
        /// </summary>
        public Vector2 ControllerLocation(){
            return new Vector2(Mouse.GetState().X, Mouse.GetState().Y);
        }

        public float Movement(float rotation){
            rotation = MathHelper.ToDegrees(rotation);

            // Negative angles are mapped into 0 to 360 degrees, e.g. -90 becomes 180 - 90 + 180 =
            // 270.
            if (rotation < 0){
                rotation = rotation * (-1);
                rotation = 180 - rotation + 180;
            }

            KeyboardState keyboardState = Keyboard.GetState();

            // -1 means no movement key; it is returned unconverted, so callers must test for it
            // before using the result as an angle.
            float gRotation = -1;

            // Diagonal pairs are tested first, so W, S and D together give 45 rather than
            // cancelling.
            if (keyboardState.IsKeyDown(Keys.W) && keyboardState.IsKeyDown(Keys.D))
                gRotation = 45;
            else if (keyboardState.IsKeyDown(Keys.W) && keyboardState.IsKeyDown(Keys.A))
                gRotation = 315;
            else if (keyboardState.IsKeyDown(Keys.S) && keyboardState.IsKeyDown(Keys.D))
                gRotation = 135;
            else if (keyboardState.IsKeyDown(Keys.S) && keyboardState.IsKeyDown(Keys.A))
                gRotation = 225;
            else{
                // Opposite keys cancel only when no diagonal pair matched above, so W and S
                // together, with no A or D, leave -1.
                if(!(keyboardState.IsKeyDown(Keys.W) && keyboardState.IsKeyDown(Keys.S))){
                    if (keyboardState.IsKeyDown(Keys.W))
                        gRotation = 0;
                    else if (keyboardState.IsKeyDown(Keys.S))
                        gRotation = 180;
                }

                if (!(keyboardState.IsKeyDown(Keys.D) && keyboardState.IsKeyDown(Keys.A))){
                    if (keyboardState.IsKeyDown(Keys.D)){
                        if(gRotation == -1)
                            gRotation = 90;
                        else if (gRotation == 0)
                            gRotation = 45;
                        else if (gRotation == 180)
                            gRotation = 135;
                    }else
                    if(keyboardState.IsKeyDown(Keys.A)){
                        if (gRotation == -1)
                            gRotation = 270;
                        else if (gRotation == 0)
                            gRotation = 315;
                        else if (gRotation == 180)
                            gRotation = 225;
                    }
                }
            }
           
            if(gRotation == -1){
                return gRotation;
            }else{
                // Offsets are added to the facing, e.g. facing 300 with D held gives 390, wrapped
                // to 30 degrees before conversion to radians.
                float currentRotation = rotation + gRotation;
                if (currentRotation > 360)
                    currentRotation = currentRotation - 360;

                return MathHelper.ToRadians(currentRotation);  
            }
        }
    }
}
