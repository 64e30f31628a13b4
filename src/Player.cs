/*
 * Drives the player figure. Each Update turns it smoothly toward the controller's point and
 * reports a walk vector through Game1.playerMovement instead of moving the player itself. It
 * toggles the flashlight once per fresh press and steps three sprite-sheet animations for the
 * body, right arm and left arm. Each limb switches between a 5-frame transition sheet and a
 * 34-frame walk loop, and plays the transition backwards when the player stops; the active sheet
 * is found by comparing textures from the content manager. SmoothRotation and UndoAnimation are
 * helpers that return a new angle and a ±1 frame step.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

//Simple Player class constructor; all behaviors are based on the player's rotation

namespace Authorized_Personnel_Only
{
    enum EntityType
    {
        player = 0
    }

    enum Action
    {
        stand,
        walk
    }

    enum Item
    {
        empty = 0,
        flashlight = 1,
        lightOrb = 2
    }

    interface IEntity
    {
        EntityType entityType { get; }

        Vector2 Location { get; set; }

        float Rotation { get; set; }

        void Update();
    }

    class Player : IEntity
    {
        Game1 game;

        Action action = Action.stand;
        /// <summary>
        /// RightHand starts as the flashlight, so the flashlight branch in Update swaps the right
        /// arm to the single HoldingFlashlight frame.
        /// </summary>
        Item RightHand = Item.flashlight;
        Item LeftHand = Item.empty;

        IController controller;

        internal Texture2D bodyImage, rightArmImage, leftArmImage;
        Vector2 location;

        /// <summary>
        /// currentRotation is the facing exposed as Rotation; goalRotation is recomputed from the
        /// controller point on every Update.
        /// </summary>
        float currentRotation = 0.0f, goalRotation = 0.0f;

        internal int currentFrameBody, currentFrameRightArm, currentFrameLeftArm;

        int totalFramesBody, totalFramesRightArm, totalFramesLeftArm;

        /// <summary>
        /// Counts Update calls so that frames advance only on every second call.
        /// </summary>
        int pause = 0;

        /// <summary>
        /// Last PrimaryAction state, so the flashlight toggles once per press rather than on every
        /// frame the button is held.
        /// </summary>
        bool oldPrimary = false;
        /// <summary>
        /// A paused limb keeps its frame index during the shared advance step; walking clears all
        /// three flags.
        /// </summary>
        bool pauseBody = true, pauseLeftArm = true, pauseRightArm = true;

        internal Player(Game1 Game, Vector2 Location, IController Controller)
        {
            game = Game;
            location = Location;
            controller = Controller;

            // Starts on the transition sheets at frame 0, the standing pose.
            bodyImage = Game.Content.Load<Texture2D>("Cop\\BodyToWalk");
            rightArmImage = Game.Content.Load<Texture2D>("Cop\\RightArmToWalkEmpty");
            leftArmImage = Game.Content.Load<Texture2D>("Cop\\LeftArmToWalkEmpty");

            currentFrameBody = 0;
            currentFrameRightArm = 0;
            currentFrameLeftArm = 0;

            totalFramesBody = 5;
            totalFramesRightArm = 5;
            totalFramesLeftArm = 5;
        }

        public void Update()
        {
            //rotation is based off of a smooth look at location given by the controller

            float smoothLocationX = this.location.X - controller.ControllerLocation().X;
            // Angle of the vector from the controller point to the player, in the range -π to π
            // that Atan2 returns.
            float smoothLocationY = this.location.Y - controller.ControllerLocation().Y;

            goalRotation = (float)Math.Atan2(smoothLocationY, smoothLocationX);

            // Turns at most 3.5 degrees per Update toward the goal.
            currentRotation = this.SmoothRotation(currentRotation, goalRotation, 3.5f);

            if (controller.Movement(currentRotation) != -1.0f)
            {
                // Rotating (-1.5, 0) by the movement angle and then negating it gives a 1.5-unit
                // step; for example, angle 0 yields (1.5, 0).
                Vector2 playerMovement =
                    Vector2.Transform(new Vector2(-1.5f, 0.0f),
                                         Matrix.CreateRotationZ(controller.Movement(currentRotation)));

                // Game1 resets this to zero before the player updates, then adds it to the other
                // entities, most lights and the background, so the world scrolls around a fixed
                // player.
                game.playerMovement = -playerMovement;

                action = Action.walk;
            }
            else
            {
                action = Action.stand;
            }

            //toggles the flashlight

            if (controller.PrimaryAction() && !oldPrimary)
            {
                // lightSources[0] is the Flashlight that Game1 adds first.
                game.lightSources[0].On = !game.lightSources[0].On;

                oldPrimary = true;
            }
            else
            if (!controller.PrimaryAction())
            {
                oldPrimary = false;
            }

            //animation cycle

            if (action == Action.stand)
            {
                //standing animation cycle

                if (bodyImage == game.Content.Load<Texture2D>("Cop\\BodyWalk"))
                {
                    // Frames 0 and 15 of the walk loop are where the body may hand back to the
                    // transition sheet; elsewhere it steps one frame per Update toward them.
                    if (currentFrameBody != 0 && currentFrameBody != 15)
                    {
                        //undo the walking animation
                        
                        currentFrameBody += UndoAnimation(currentFrameBody, 0, 15, totalFramesBody);
                    }
                    else
                    {
                        //so the walking animation doesn't repeat when coming to a stop

                        bodyImage = game.Content.Load<Texture2D>("Cop\\BodyToWalk");

                        // Frame 4 is the transition's last frame, so later stand updates walk it
                        // back toward 0.
                        currentFrameBody = 4;
                        totalFramesBody = 5;
                    }
                }
                else
                if (bodyImage == game.Content.Load<Texture2D>("Cop\\BodyToWalk") && currentFrameBody > 0)
                {
                    //appropriate undo continuation

                    currentFrameBody += UndoAnimation(currentFrameBody, 0, 0, totalFramesBody);
                }
                else
                {
                    // Already at rest, so freeze the body frame and keep the shared advance below
                    // from moving it.
                    pauseBody = true;
                }

                //arm undo animation cycles

                //for empty hands

                if (RightHand == Item.empty)
                {
                    // Same exit rule as the body, but with goal 14 and alternate goal 25 for the
                    // right arm's undo step.
                    if (rightArmImage == game.Content.Load<Texture2D>("Cop\\RightArmWalkEmpty") && currentFrameRightArm != 0 && currentFrameRightArm != 15)
                    {
                        currentFrameRightArm += UndoAnimation(currentFrameRightArm, 14, 25, totalFramesRightArm);
                    }
                    else
                    if (rightArmImage == game.Content.Load<Texture2D>("Cop\\RightArmWalkEmpty"))
                    {
                        rightArmImage = game.Content.Load<Texture2D>("Cop\\RightArmToWalkEmpty");

                        currentFrameRightArm = 4;
                        totalFramesRightArm = 5;
                    }
                    else
                    if (rightArmImage == game.Content.Load<Texture2D>("Cop\\RightArmToWalkEmpty") && currentFrameRightArm > 0)
                    {
                        // Pausing blocks the shared +1 advance, so the transition plays backward
                        // one frame per Update until it reaches frame 0.
                        pauseRightArm = true;

                        currentFrameRightArm -= 1;
                    }
                }

                // The left arm follows the same rules whatever LeftHand holds, with alternate goal
                // 34.
                if (leftArmImage == game.Content.Load<Texture2D>("Cop\\LeftArmWalkEmpty") && currentFrameLeftArm != 0 && currentFrameLeftArm != 15)
                {
                    currentFrameLeftArm += UndoAnimation(currentFrameLeftArm, 14, 34, totalFramesLeftArm);
                }
                else
                    if (leftArmImage == game.Content.Load<Texture2D>("Cop\\LeftArmWalkEmpty"))
                    {
                        leftArmImage = game.Content.Load<Texture2D>("Cop\\LeftArmToWalkEmpty");

                        currentFrameLeftArm = 4;
                        totalFramesLeftArm = 5;
                    }
                    else
                        if (leftArmImage == game.Content.Load<Texture2D>("Cop\\LeftArmToWalkEmpty") && currentFrameLeftArm > 0)
                        {
                            pauseLeftArm = true;

                            currentFrameLeftArm -= 1;
                        }
            }
            else
            //walking animation cycle
            if (action == Action.walk)
            {
                //for correcting pause

                if (pauseBody)
                {
                    // Any limb frozen while standing starts advancing again once walking begins.
                    pauseBody = false;
                }
                if (pauseRightArm)
                {
                    pauseRightArm = false;
                }
                if (pauseLeftArm)
                {
                    pauseLeftArm = false;
                }

                //appropriate conditional statements

                if (bodyImage == game.Content.Load<Texture2D>("Cop\\BodyToWalk") && currentFrameBody >= totalFramesBody - 1)
                {
                    // The transition has reached its last frame (total - 1 = 4), so switch to the
                    // 34-frame walk loop from its first frame.
                    bodyImage = game.Content.Load<Texture2D>("Cop\\BodyWalk");

                    currentFrameBody = 0;
                    totalFramesBody = 34;
                }

                if (RightHand == Item.empty)
                {
                    if (rightArmImage == game.Content.Load<Texture2D>("Cop\\RightArmToWalkEmpty") && currentFrameRightArm >= totalFramesRightArm - 1)
                    {
                        // Only an empty right hand uses the walk sheets; a held flashlight keeps
                        // its own frame below.
                        rightArmImage = game.Content.Load<Texture2D>("Cop\\RightArmWalkEmpty");

                        currentFrameRightArm = 0;
                        totalFramesRightArm = 34;
                    }
                }

                if (leftArmImage == game.Content.Load<Texture2D>("Cop\\LeftArmToWalkEmpty") && currentFrameLeftArm >= totalFramesLeftArm - 1)
                {
                    leftArmImage = game.Content.Load<Texture2D>("Cop\\LeftArmWalkEmpty");

                    currentFrameLeftArm = 0;
                    totalFramesLeftArm = 34;
                }
            }

            //the flashlight exception

            if (RightHand == Item.flashlight)
            {
                // The reference comparison against the cached asset means the frame resets only
                // when the sheet actually changes, not on every Update.
                if (rightArmImage != game.Content.Load<Texture2D>("Cop\\HoldingFlashlight"))
                {
                    rightArmImage = game.Content.Load<Texture2D>("Cop\\HoldingFlashlight");

                    currentFrameRightArm = 0;
                    // A one-frame sheet: the advance below wraps its index back to 0 on every
                    // step.
                    totalFramesRightArm = 1;
                }
            }

            //updates the frame

            pause += 1;

            // pause counts 1, then 2, which advances the frames and resets the count, so each limb
            // moves one frame per two Update calls.
            if (pause > 1)
            {
                if (!pauseBody)
                {
                    currentFrameBody += 1;
                }
                if (!pauseRightArm)
                {
                    currentFrameRightArm += 1;
                }
                if (!pauseLeftArm)
                {
                    currentFrameLeftArm += 1;
                }

                // Wraps each index that has run past its sheet's length back to the first frame.
                if (currentFrameBody >= totalFramesBody)
                {
                    currentFrameBody = 0;
                }
                if (currentFrameRightArm >= totalFramesRightArm)
                {
                    currentFrameRightArm = 0;
                }
                if (currentFrameLeftArm >= totalFramesLeftArm)
                {
                    currentFrameLeftArm = 0;
                }

                pause = 0;
            }
        }

        /// <summary>
        /// smooths rotational change by completely turning towards a goal with a specified speed
        /// </summary>
        /// <param name="currentRotation">current rotation</param>
        /// <param name="rotationGoal">new rotation</param>
        /// <param name="speed">angular speed</param>
        /// <returns>a completely new rotation that leans towards a goal at a specified speed</returns>
        private float SmoothRotation(float currentRotation, float rotationGoal, float speed)
        {
            float smoothChange; //variable for smoothChange value

            // Maps angles into 0 to 2π. A negative angle such as -30° becomes 360° - 30° = 330°,
            // which also renormalizes a result that an earlier call stepped below 0.
            if (currentRotation < 0)
            {
                currentRotation *= -1; //change from negative to 180 to positive to 360

                currentRotation = MathHelper.ToRadians(180.0f - MathHelper.ToDegrees(currentRotation) + 180.0f);
            }

            if (rotationGoal < 0)
            {
                rotationGoal *= -1; //change from negative to 180 to positive to 360

                rotationGoal = MathHelper.ToRadians(180.0f - MathHelper.ToDegrees(rotationGoal) + 180.0f);
            }

            // Catches results that an earlier call stepped past 360°; for example, 359° + 3.5° =
            // 362.5° becomes 2.5°.
            if (currentRotation > MathHelper.ToRadians(360.0f))
            {
                currentRotation = MathHelper.ToRadians(MathHelper.ToDegrees(currentRotation) - 360.0f);
            }

            if (rotationGoal > MathHelper.ToRadians(360.0f))
            {
                rotationGoal = MathHelper.ToRadians(MathHelper.ToDegrees(rotationGoal) - 360.0f);
            }

            //all changes to positive 360 values in radians

            smoothChange = MathHelper.ToRadians(speed);

            // Clamps the step to the remaining gap so the angle lands on the goal instead of
            // overshooting it.
            if (Math.Abs(currentRotation - rotationGoal) < MathHelper.ToRadians(speed))
            {
                smoothChange = Math.Abs(currentRotation - rotationGoal);
            }

            // Picks the shorter way round. For current 350° and goal 10°, the gap of 340° exceeds
            // 180° with current > goal, so it adds and crosses 360°. For current 10° and goal 30°
            // it adds; for current 30° and goal 10° it subtracts.
            if ((Math.Abs(MathHelper.ToDegrees(currentRotation) - MathHelper.ToDegrees(rotationGoal)) < 180 && currentRotation < rotationGoal) ||
               (Math.Abs(MathHelper.ToDegrees(currentRotation) - MathHelper.ToDegrees(rotationGoal)) > 180 && currentRotation > rotationGoal))
            {
                //rotation1 smoothly plays toward rotation2
                return currentRotation + smoothChange;
            }
            else {
                //rotation1 smoothly plays toward rotation2
                return currentRotation - smoothChange;
            }
        }

        /// <summary>
        /// Undo animation
        /// </summary>
        /// <param name="current">the current animation</param>
        /// <param name="goal">current goal position</param>
        /// <param name="altGoal">secondary goal position</param>
        /// <param name="total">total animation frames</param>
        /// <returns>adjusted path for recursive animation undoing</returns>
        private int UndoAnimation(int current, int goal, int altGoal, int total)
        {
            //default solution
            if (current < goal &&
             total - goal + current > goal - current ||
             current < altGoal &&
             total - altGoal + current < altGoal - current &&
             total - altGoal + current < total - goal + current &&
             current > current + 5)
            {
                // Steps forward when current is below goal and the wrapped distance (total - goal
                // + current) exceeds the direct gap (goal - current). For example, arm frame 10
                // with goal 14 and total 34 gives 30 > 4, so it returns +1.
                return 1;
            }
            else
            {
                // Otherwise steps back one frame.
                return -1;
            }
        }

        /// <summary>
        /// Always reports player; Game1 locates the player by list index rather than by this value.
        /// </summary>
        public EntityType entityType
        {
            get
            {
                return EntityType.player;
            }
        }
        /// <summary>
        /// Update never changes location, and Game1 leaves the player out of the world shift, so it
        /// stays at the screen centre it was given.
        /// </summary>
        public Vector2 Location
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

        /// <summary>
        /// Game1 reads this to aim the flashlight and place it at the figure's hand; a set value is
        /// still turned toward goalRotation by the next Update.
        /// </summary>
        public float Rotation
        {
            get
            {
                return currentRotation;
            }
            set
            {
                currentRotation = value;
            }
        }
    }
}
