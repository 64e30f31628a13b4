/*
 * Drives a real Game1 frame by frame and checks lighting, turning, scrolling, body animation and
 * the flashlight toggle from the outside. Start runs one frame so the game builds its entities,
 * lights and darkness grid. When a controller is given, it then replaces entity 0 with a Player
 * driven by TestController. Each test sets that controller's fields between RunOneFrame calls. The
 * positions asserted assume the layout that first frame produces: the player at (600, 500) and the
 * flashlight as light 0.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

// A GL context belongs to the thread that made it, so one game runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Authorized_Personnel_Only
{
    /// <summary>
    /// Stands in for the keyboard and mouse, so a test can press and point.
    /// </summary>
    class TestController : IController
    {
        /// <summary>
        /// PrimaryAction returns this value. Tests flip it between frames to press and release the
        /// button.
        /// </summary>
        internal bool primary;
        /// <summary>
        /// Starts 400 pixels above the player at (600, 500), so the player faces up until a test
        /// moves the pointer.
        /// </summary>
        internal Vector2 pointer = new Vector2(600, 100);
        /// <summary>
        /// Movement returns this whatever rotation it is given. The tests use -1 for standing and 0
        /// for walking.
        /// </summary>
        internal float heading = -1;

        public bool PrimaryAction() { return primary; }
        public bool SecondaryAction() { return false; }
        public Vector2 ControllerLocation() { return pointer; }
        public float Movement(float rotation) { return heading; }
    }

    /// <summary>
    /// Each test makes the game as Program does and runs it frame by frame under the display.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// Runs the first frame, then hands the player the test's controller when one is given.
        /// </summary>
        static Game1 Start(TestController controller)
        {
            Game1 game = new Game1();
            // One update a frame, however slow the display is.
            game.IsFixedTimeStep = false;
            game.RunOneFrame();

            // The swap happens after the first frame, so the new Player keeps the location that
            // frame produced. Passing null keeps the game's own player.
            if (controller != null)
                game.entities[0] = new Player(game, game.entities[0].Location, controller);

            return game;
        }

        static void Run(Game1 game, int frames)
        {
            for (int frame = 0; frame < frames; frame++)
                game.RunOneFrame();
        }

        static DarkCell CellAt(Game1 game, float x, float y)
        {
            // Single throws unless exactly one cell sits at that exact location, so the
            // coordinates must match the grid precisely.
            return game.darkness.cellsList.Single(cell => cell.location == new Vector2(x, y));
        }

        [Fact]
        public void StartLightsTheOrbsAroundThePlayer()
        {
            using (Game1 game = Start(null))
            {
                // Sampled after the first frame, the cell is partly lit. It must be fully lit 25
                // frames later, while the far corner cell stays dark.
                byte firstFrame = CellAt(game, 200, 400).color.A;
                Run(game, 25);

                Assert.Equal(new Vector2(600, 500), game.entities[0].Location);
                Assert.Equal(LightSourceType.flashlight, game.lightSources[0].LightType);
                Assert.InRange(firstFrame, 1, 254);
                Assert.Equal(0, CellAt(game, 200, 400).color.A);
                Assert.Equal(255, CellAt(game, 1150, 50).color.A);
            }
        }

        [Fact]
        public void PlayerTurnsTowardThePointerTheShortWayRound()
        {
            TestController controller = new TestController();
            using (Game1 game = Start(controller))
            {
                // From 0 down through 360 to the pointer below (270°), then up through 360 to 2°.
                foreach (float goal in new float[] { 270, 2 })
                {
                    // A turn to 270 must move in negative steps and a turn to 2 in positive ones,
                    // at most 3.5 degrees per frame.
                    float sign = goal == 270 ? -1 : 1;
                    // Puts the pointer 100 pixels from the player, along the reverse of the goal
                    // direction. With the pointer there, the rotation is expected to settle
                    // exactly at the goal.
                    controller.pointer = new Vector2(600, 500) - 100 * new Vector2((float)Math.Cos(MathHelper.ToRadians(goal)), (float)Math.Sin(MathHelper.ToRadians(goal)));

                    for (int update = 0; update < 40; update++)
                    {
                        float before = game.entities[0].Rotation;
                        game.RunOneFrame();
                        // WrapAngle keeps the difference within ±π, so crossing 0/360 reads as a
                        // small step rather than a near-full turn.
                        float step = MathHelper.ToDegrees(MathHelper.WrapAngle(game.entities[0].Rotation - before));

                        Assert.InRange(step * sign, -0.01f, 3.51f);
                    }

                    // Forty frames of up to 3.5 degrees allow 140 degrees, which covers the
                    // 90-degree and 92-degree turns. The rotation must then match the goal to
                    // three decimals.
                    Assert.Equal(0, MathHelper.WrapAngle(game.entities[0].Rotation - MathHelper.ToRadians(goal)), 3);
                }
            }
        }

        [Fact]
        public void WalkingScrollsTheSceneAroundThePlayer()
        {
            TestController controller = new TestController();
            using (Game1 game = Start(controller))
            {
                // Records positions before one walking frame. Light 2 should move with the scene,
                // while light 1 should stay where it is.
                Vector2 orb = game.lightSources[2].Location;
                Vector2 heldOrb = game.lightSources[1].Location;
                Vector2 background = game.background.Origin;
                Vector2 cell = game.darkness.cellsList[0].location;

                controller.heading = 0;
                game.RunOneFrame();

                // With heading 0, the orb, background and cells shift by +1.5 in X while the
                // player stays put. The flashlight sits at (55, 32) back from the player, rotated
                // with it.
                Vector2 step = new Vector2(1.5f, 0);
                Player player = (Player)game.entities[0];
                Assert.Equal(new Vector2(600, 500), player.Location);
                Assert.Equal(orb + step, game.lightSources[2].Location);
                Assert.Equal(heldOrb, game.lightSources[1].Location);
                Assert.Equal(background + step, game.background.Origin);
                Assert.Equal(cell + step, game.darkness.cellsList[0].location);
                Assert.Equal(player.Location - Vector2.Transform(new Vector2(55, 32), Matrix.CreateRotationZ(player.Rotation)), game.lightSources[0].Location);

                // After 16.5 pixels the last column, once at 1200, has passed the right edge and
                // comes back at the left.
                Run(game, 10);
                // One frame plus ten more at 1.5 pixels make the 16.5 pixels in the comment above.
                Assert.Equal(-3.5f, game.darkness.cellsList.Min(darkCell => darkCell.location.X));
                Assert.Equal(1206.5f, game.darkness.cellsList.Max(darkCell => darkCell.location.X));
            }
        }

        [Fact]
        public void WalkingSwapsTheBodySheetAndStandingBringsItBack()
        {
            TestController controller = new TestController();
            using (Game1 game = Start(controller))
            {
                Player player = (Player)game.entities[0];
                // Content.Load returns the cached texture for a name, so Assert.Same can compare
                // it with the sheet the player holds.
                Texture2D toWalk = game.Content.Load<Texture2D>("Cop\\BodyToWalk");

                controller.heading = 0;
                // The body shows the start-walking sheet after 4 walking frames and the walking
                // loop after 12.
                Run(game, 4);
                Assert.Same(toWalk, player.bodyImage);
                Run(game, 8);
                Assert.Same(game.Content.Load<Texture2D>("Cop\\BodyWalk"), player.bodyImage);

                Run(game, 30);
                controller.heading = -1;
                // Eighty standing frames must play the body back to frame 0 of the start-walking
                // sheet.
                Run(game, 80);
                Assert.Same(toWalk, player.bodyImage);
                Assert.Equal(0, player.currentFrameBody);

                // Stopping short of frame 15 brings the left arm back too.
                controller.heading = 0;
                Run(game, 28);
                controller.heading = -1;
                Run(game, 80);
                Assert.Same(game.Content.Load<Texture2D>("Cop\\LeftArmToWalkEmpty"), player.leftArmImage);
                Assert.Equal(0, player.currentFrameLeftArm);
            }
        }

        [Fact]
        public void PrimaryActionTogglesTheFlashlightOncePerPress()
        {
            TestController controller = new TestController();
            using (Game1 game = Start(controller))
            {
                ILightSource flashlight = game.lightSources[0];
                // The pointer is above the player, so the beam shines up over this cell.
                DarkCell inBeam = CellAt(game, 630, 250);
                // Forty frames give the flashlight enough power for this cell's alpha to fall
                // below half.
                Run(game, 40);
                Assert.True(inBeam.color.A < 128);

                controller.primary = true;
                // Holding the button for 5 frames toggles only once: the light stays off at power
                // 0, and the cell ends fully dark.
                for (int held = 0; held < 5; held++)
                {
                    game.RunOneFrame();
                    Assert.False(flashlight.On);
                    Assert.Equal(0, flashlight.Power);
                }
                Assert.Equal(255, inBeam.color.A);

                controller.primary = false;
                // Releasing for one frame rearms the toggle, so the next press turns the light
                // back on.
                game.RunOneFrame();
                controller.primary = true;
                game.RunOneFrame();
                Assert.True(flashlight.On);
                // Power restarts from 0 and rises by 0.05 each frame.
                Assert.Equal(0.05f, flashlight.Power, 4);
                game.RunOneFrame();
                Assert.Equal(0.1f, flashlight.Power, 4);
            }
        }
    }
}
