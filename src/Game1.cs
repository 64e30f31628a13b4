using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Authorized_Personnel_Only
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        IRenderer renderer;

        internal IBackground background;

        internal Darkness darkness;
        /// <summary>
        /// Index of the player within entities; it updates first so playerMovement is set before
        /// the others move.
        /// </summary>
        int playerLocationInIndex;

        internal List<ILightSource> lightSources = new List<ILightSource>();
        internal List<IEntity> entities = new List<IEntity>();

        internal Vector2 playerMovement = new Vector2(0, 0);

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // Player spawn and darkness size are derived from these preferred sizes, e.g. spawn at
            // (600, 500).
            graphics.PreferredBackBufferWidth  = 1200;
            graphics.PreferredBackBufferHeight = 1000;

            graphics.ApplyChanges();
        }

        /// <summary>
        ///  Initializes the game
        /// </summary>
        protected override void Initialize()
        {
            renderer = new GameRenderer(); 

            background = new StandardBackground(this, new Vector2(-100, -100));

            darkness = new Darkness(this, 
                                      Content.Load<Texture2D>("WhiteCircle"),
                                      graphics.PreferredBackBufferWidth,
                                      graphics.PreferredBackBufferHeight);

            entities.Add(new Player(this, new Vector2(graphics.PreferredBackBufferWidth/2,
                                                      graphics.PreferredBackBufferHeight/2),
                                          new KeyboardController()));
            playerLocationInIndex = 0;

            // Order matters: index 0 must be the flashlight (Player toggles it, Update aims it)
            // and index 1 is the orb skipped in Update, held at the player's start position.
            lightSources.Add(new Flashlight(new Vector2(600, 500), 3));
            lightSources.Add(new LightOrb(new Vector2(600, 500), 2));
            // Lower power for the orb at the player's position, index 1.
            lightSources[1].Power = 0.6f;

            lightSources.Add(new LightOrb(new Vector2(200, 400), 2));
            lightSources.Add(new LightOrb(new Vector2(400, 400), 2));

            lightSources.Add(new LightOrb(new Vector2(300, 600), 2));

            IsMouseVisible = true;

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        /// <summary>
        /// UnloadsContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed ||
                 Keyboard.GetState().IsKeyDown(Keys.Escape))
            {
                Exit();
            }

            // Reset each frame; it stays zero unless the player reports movement during this
            // update.
            playerMovement = new Vector2(0, 0);

            //not best execution
            entities[playerLocationInIndex].Update();
            for (int count = 0; count < entities.Count(); count++)
            {
                if (count != playerLocationInIndex)
                {
                    entities[count].Update();

                    entities[count].Location += playerMovement;
                }
            }

            for (int count = 0; count < lightSources.Count(); count++)
            {
                // Index 1 is never updated or scrolled; index 0 is updated but positioned from the
                // player below rather than scrolled.
                if (count != 1)
                {
                    lightSources[count].Update();
                    if (count != 0)
                            lightSources[count].Location += playerMovement;

                }
            }

            background.Origin += playerMovement;

            // Adds 180° because player rotation faces away from the pointer; the flashlight offset
            // (55, 32) is rotated with the player to sit at the hand.
            lightSources[0].Rotation = entities[0].Rotation + MathHelper.ToRadians(180);
            // Uses entities[0], so the player must stay at index 0, matching
            // playerLocationInIndex.
            lightSources[0].Location = entities[0].Location - Vector2.Transform(new Vector2(55, 32), Matrix.CreateRotationZ(entities[0].Rotation));

            // Darkness updates after every light has moved, so this frame's light positions are
            // used.
            darkness.Update();

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            renderer.Draw(spriteBatch, this);

            base.Draw(gameTime);
        }
    }
}
