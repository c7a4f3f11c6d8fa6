/*
 * Renders one frame by switching on gameState and painting that state's layers back to front, so
 * anything drawn later covers what came before. Gameplay draws the world in a fixed order: sky,
 * ground, ragdolls, pickups, custom art, enemies, player, shadows, solid objects, projectiles,
 * gibs and particles. DrawLights then blends the light target over that scene, and text, the
 * interface and overlays go on top. The method also changes state: it counts down transitionTimer
 * and livesDisplayTimer, the editor updates prevWorldRef, and the between-levels screen writes
 * thePlayer.bonusExperience. After the switch it stores dt and puts a frame rate in the window
 * title.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using XMLTypes;

namespace SplodeFramework
{ 
    public partial class DinoSplode : Microsoft.Xna.Framework.Game
    {
        #region Drawing

        /// <summary>
        /// SpriteBatch throws if Begin is called twice without End, or if Draw is called outside a
        /// Begin/End pair. So objects drawn here while no batch is open, such as enemies, the
        /// player, projectiles and rigid bodies, have to manage their own batches. Objects drawn
        /// inside an open batch, such as ragdolls, breakables and gibs, must not call Begin
        /// themselves. Moving a Draw call across a Begin or End line has to respect this.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // This clear covers every state. States that want another background clear again, and
            // the last clear before drawing wins.
            GraphicsDevice.Clear(Color.Black);

            switch (gameState)
            {
                case GameState.IntroVid:
                    GraphicsDevice.Clear(Color.Black);

                    // The dark grey replaces the two black clears above it as the backdrop around
                    // the video frame.
                    GraphicsDevice.Clear(new Color(16, 16, 16));
                    SpriteBatch.Begin();
                    // The origin is half the video's size and the position is the centre of a
                    // 1280x720 screen, so the frame is centred whatever its size. The width and
                    // height are halved with integer division.
                    SpriteBatch.Draw(videoPlayer.GetTexture(), new Vector2(640, 360), null, Color.White, 0, new Vector2(videoPlayer.Video.Width / 2, videoPlayer.Video.Height / 2), 1.0f, SpriteEffects.None, 0f);
                    SpriteBatch.End();

                    break;

                case GameState.Gameplay:
                    theSky.Draw();

                    if (thePrecipitation != null)
                        thePrecipitation.Draw();

                    //Draw the primary layer of background ground
                    theGround.DrawPrimary();

                    //Draw the ragdoll bodies
                    SpriteBatch.Begin();
                    // The ragdolls are drawn after the primary ground and before the enemies and
                    // the player, so they lie behind every character.
                    for (int i = 0; i < ragdollList.Count; i++)
                        ragdollList[i].Draw();
                    SpriteBatch.End();

                    //Draw pickupms
                    thePickupManager.Draw();

                    //Draw in custom art layer 0
                    SpriteBatch.Begin();
                    // Only layer 0 art is drawn here, behind enemies and the player. Layer 1 is
                    // drawn later above gibs. Art on any other layer value is not drawn in
                    // gameplay.
                    for (int i = 0; i < customArtList.Count; i++)
                        if (customArtList[i].Layer == 0 && customArtList[i].IsOnScreen())
                            customArtList[i].Draw();
                    SpriteBatch.End();

                    //Draw the enemies
                    for (int i = 0; i < enemyList.Count; i++)
                        enemyList[i].Draw();

                    //Draw the player
                    thePlayer.Draw();
                    // fakeDino is drawn right after the player and before shadows, so the shadows
                    // drawn next fall over both.
                    fakeDino.Draw();

                    //Draw the player and other shadows
                    shadowManager.DrawShadows();
                    
                    //Draw the secondary layer of ground
                    theGround.DrawSecondary();

                    //Draw the breakables
                    SpriteBatch.Begin();
                    for (int i = 0; i < breakableList.Count; i++)
                        breakableList[i].Draw();
                    SpriteBatch.End();

                    //Draw the rigid bodies
                    for (int i = 0; i < rigidList.Count; i++)
                        if (rigidList[i].IsOnScreen())
                            rigidList[i].Draw();

                    // Gates, buttons, checkpoints, sand, water and blocks share one batch. Within
                    // it, later loops draw over earlier ones.
                    SpriteBatch.Begin();

                    //Draw the door barriers
                    for (int i = 0; i < gateList.Count; i++)
                        if (gateList[i].IsOnScreen())
                            gateList[i].Draw();

                    //Draw the switch buttons
                    for (int i = 0; i < buttonList.Count; i++)
                        if (buttonList[i].IsOnScreen())
                            buttonList[i].Draw();

                    //Draw any checkpoints
                    for (int i = 0; i < checkpointList.Count; i++)
                        checkpointList[i].Draw();

                    //Draw sand blocks
                    for (int i = 0; i < sandBlockList.Count; i++)
                        if (sandBlockList[i].IsOnScreen())
                            sandBlockList[i].Draw();

                    //Draw water blocks
                    for (int i = 0; i < waterBlockList.Count; i++)
                        if (waterBlockList[i].IsOnScreen())
                            waterBlockList[i].Draw();
                    

                    //Draw any blocks
                    for (int i = 0; i < blockList.Count; i++)
                        if (blockList[i].IsVisible() && !(blockList[i] is DeathBlock) && !(blockList[i] is BottomBounds))
                            blockList[i].Draw();

                    SpriteBatch.End();

                    //Draw any projectile
                    for (int i = 0; i < projectileList.Count; i++)
                        projectileList[i].Draw();

                    //Draw any enemy projectile
                    for (int i = 0; i < enemyProjectileList.Count; i++)
                        enemyProjectileList[i].Draw();

                    // Gibs and layer-1 custom art go after the projectiles, so they sit above
                    // everything except particles, lights and the interface.
                    SpriteBatch.Begin();

                    //Draw any gibs
                    for (int i = 0; i < gibList.Count; i++)
                        gibList[i].Draw();

                    //Draw any custom art on layer 1
                    for (int i = 0; i < customArtList.Count; i++)
                        if (customArtList[i].Layer == 1 && customArtList[i].IsOnScreen())
                            customArtList[i].Draw();

                    SpriteBatch.End();

                    //Dram the particles (after everything else on the map)
                    theParticleManager.Draw();
                    // Lighting comes after the particles and before any interface drawing. The
                    // light therefore brightens the whole map but not the text, bars and menus
                    // drawn below.
                    DrawLights();

                    if (thePlayer.IsDead == true)
                    {
                        SpriteBatch.Begin();

                        // The spaces in the middle leave a blank stretch in the centred text. A
                        // separate glyph from controllerFont is drawn apart from it.
                        string s = "PRESS                TO RESTART.";
                        // The black copy is drawn first and the white copy 2 pixels right and down
                        // over it, giving the text a dark edge. The origin is half the measured
                        // size, so both copies are centred on their positions.
                        SpriteBatch.DrawString(menuFont, s, new Vector2(640,170), Color.Black, 0, menuFont.MeasureString(s) / 2, 1, SpriteEffects.None, 0);
                        SpriteBatch.DrawString(menuFont, s, new Vector2(642,172), Color.White, 0, menuFont.MeasureString(s) / 2, 1, SpriteEffects.None, 0);
                        SpriteBatch.DrawString(controllerFont, "%", new Vector2(575, 70), Color.White);
                        SpriteBatch.End();
                    }

                    // This counts once per drawn frame, not per update. It stops at -1, since it
                    // only decrements while it is 0 or more.
                    if (transitionTimer >= 0)
                        transitionTimer--;
                    
                    SpriteBatch.Begin();
                    

                    SpriteBatch.End();

                    for (int i = 0; i < instructionList.Count; i++)
                        instructionList[i].Draw();

                    if (bossBar != null)
                        bossBar.Draw();

                    mainInterface.Draw();

                    if (livesDisplayTimer > 0)
                    {
                        // This also ticks once per drawn frame, so the message stays up for as
                        // many frames as the timer started with, then stops at 0.
                        livesDisplayTimer--;

                        SpriteBatch.Begin();
                        // This draws white first, then black 2 pixels right and down on top, so
                        // the black reads as a shadow over the text. That is the reverse of the
                        // restart prompt above.
                        SpriteBatch.DrawString(menuFont, "Lives remaining: " + livesThisLevel.ToString(), new Vector2(640, 400), Color.White, 0, menuFont.MeasureString("Lives remaining: " + livesThisLevel.ToString()) / 2, 1, SpriteEffects.None, 1);
                        SpriteBatch.DrawString(menuFont, "Lives remaining: " + livesThisLevel.ToString(), new Vector2(642, 402), Color.Black, 0, menuFont.MeasureString("Lives remaining: " + livesThisLevel.ToString()) / 2, 1, SpriteEffects.None, 1);
                        SpriteBatch.End();
                    }


                    DrawArcadePoints();
                    attackMenu.Draw();

                    if (levelIntroTimer > 0)
                    {
                        SpriteBatch.Begin();
                        // Above 100, the intro background is drawn at its normal size. From 100
                        // downward it grows by 1% per tick. For example, a timer of 50 gives a
                        // scale of 1 + 50 * 0.01 = 1.5. Because the origin (640, 360) matches the
                        // position, it zooms out from the screen centre.
                        if (levelIntroTimer > 100)
                            SpriteBatch.Draw(background, new Vector2(640,360), null, Color.White, 0, new Vector2(640, 360), 1, SpriteEffects.None, 0);
                        else
                            SpriteBatch.Draw(background, new Vector2(640, 360), null, Color.White, 0, new Vector2(640, 360), 1 + ((100 - levelIntroTimer) * 0.01f), SpriteEffects.None, 0);
                        // The level name is centred horizontally on levelIntroPosition by its
                        // measured width and drawn at twice its size. Its top edge stays at the
                        // given Y.
                        SpriteBatch.DrawString(menuFont, currentLevel.Name, levelIntroPosition, Color.White, 0, new Vector2(menuFont.MeasureString(currentLevel.Name).X / 2, 0), 2, SpriteEffects.None, 0); 
                        SpriteBatch.End();
                    }

                    // The keyboard is read inside Draw. While Pause is held, the death blocks that
                    // are hidden during normal play are drawn over the scene.
                    if (Keyboard.GetState().IsKeyDown(Keys.Pause))
                    {
                        SpriteBatch.Begin();

                        for (int i = 0; i < deathBlockList.Count; i++)
                            deathBlockList[i].Draw();

                        SpriteBatch.End();
                    }

                    // The heat overlay appears only above 6000. It is tinted by the amount over
                    // 6000 divided by 4000, so it strengthens as heat rises past that threshold.
                    if (thePlayer.Heat > 6000)
                    {
                        SpriteBatch.Begin();
                        SpriteBatch.Draw(heatOverlay, Vector2.Zero, Color.White * ((thePlayer.Heat - 6000) / 4000));
                        SpriteBatch.End();
                    }

                    break;

                case GameState.LevelLoad:

                    // The load menu is drawn only when a gamer is signed in on controllerIndex.
                    // Otherwise the frame stays at the black clear.
                    SignedInGamer gamer = Gamer.SignedInGamers[controllerIndex];
                    if (gamer != null)
                    {
                        SpriteBatch.Begin();
                        levelloadMenu.Draw();
                        SpriteBatch.End();
                    }
                    
                    break;

                case GameState.Loading:

                    //Dont draw anything

                    SpriteBatch.Begin();
                    SpriteBatch.End();

                    break;

                // Pause and CheckOverwrite share one look: the stored screenshot is shown frozen,
                // and the message box, if any, is drawn in a second batch so it always lands above
                // it.
                case GameState.Pause:
                case GameState.CheckOverwrite:

                    SpriteBatch.Begin();
                    SpriteBatch.Draw(screenShot, Vector2.Zero, Color.White);
                    SpriteBatch.End();

                    SpriteBatch.Begin();
                    if (mBox != null)
                        mBox.Draw();
                    SpriteBatch.End();

                break;

                case GameState.MainMenu:

                    GraphicsDevice.Clear(Color.White);
                    theSky.Draw();

                    SpriteBatch.Begin();
                    // The fade overlay depends on worldRef.X between -120 and 0. Its strength is
                    // (worldRef.X + 120) / 120. For example, -60 gives 0.5, 0 gives 1, and at -120
                    // or below nothing is drawn. The same formula fades screenshotTarget in the
                    // options and start screens.
                    if (worldRef.X + 120 > 0)
                        SpriteBatch.Draw(pixel, new Rectangle(0,0,SCREEN_WIDTH,SCREEN_HEIGHT), Color.White * ((worldRef.X + 120) / 120));
                    SpriteBatch.End();

                    SpriteBatch.Begin();
                    mainMenu.Draw();
                    SpriteBatch.End();

                    // menuYeti is drawn after the menu batch has ended, so it opens its own batch
                    // or draws without one.
                    menuYeti.Draw();

                    break;

                case GameState.Options:

                    GraphicsDevice.Clear(Color.White);
                    theSky.Draw();

                    SpriteBatch.Begin();

                    if (worldRef.X + 120 > 0)
                        SpriteBatch.Draw(screenshotTarget, Vector2.Zero, Color.White * ((worldRef.X + 120) / 120));

                    SpriteBatch.End();


                    SpriteBatch.Begin();
                    optionsMenu.Draw();

                    // soundLevel sets how many volume bars are drawn. Each bar is 8x38 pixels and
                    // starts 12 pixels after the last, so a level of 3 puts bars at x = 610, 622
                    // and 634. A level of 0 draws none.
                    for (int i = 0; i < soundLevel; i++)
                        SpriteBatch.Draw(pixel, new Rectangle(610 + (i * 12), 490, 8, 38), Color.White);

                    SpriteBatch.End();

                    break;

                case GameState.StartScreen:

                    GraphicsDevice.Clear(Color.White);
                    theSky.Draw();

                    SpriteBatch.Begin();

                    if (worldRef.X + 120 > 0)
                        SpriteBatch.Draw(screenshotTarget, Vector2.Zero, Color.White * ((worldRef.X + 120) / 120));
                    
                    startScreen.Draw();
                    SpriteBatch.End();

                    break;

                // The editor draws every object list without the IsOnScreen or IsVisible filters
                // used in play. This includes death blocks, blockers and all block types, so
                // hidden level pieces can be placed and seen.
                case GameState.Editor:

                    theGround.RenderGround();

                    theSky.Draw();

                    theGround.DrawPrimary();

                    for (int i = 0; i < enemyList.Count; i++)
                        enemyList[i].Draw();

                    SpriteBatch.Begin();
                    for (int i = 0; i < ragdollList.Count; i++)
                        ragdollList[i].Draw();
                    SpriteBatch.End();

                    theGround.DrawSecondary();

                    SpriteBatch.Begin();

                    for (int i = 0; i < blockList.Count; i++)
                        blockList[i].Draw();

                    for (int i = 0; i < deathBlockList.Count; i++)
                        deathBlockList[i].Draw();

                    for (int i = 0; i < sandBlockList.Count; i++)
                        sandBlockList[i].Draw();

                    for (int i = 0; i < waterBlockList.Count; i++)
                        waterBlockList[i].Draw();

                    for (int i = 0; i < blockerList.Count; i++)
                        blockerList[i].Draw();

                    for (int i = 0; i < gateList.Count; i++)
                        gateList[i].Draw();

                    // Keys can have gaps after a button is removed, so every button is drawn by value.
                    foreach (SwitchButton button in buttonList.Values)
                        button.Draw();

                    for (int i = 0; i < breakableList.Count; i++)
                        breakableList[i].Draw();

                    // startFound stays false unless some checkpoint has type Start, and in that
                    // case a red warning is drawn.
                    bool startFound = false;

                    for (int i = 0; i < checkpointList.Count; i++)
                    {
                        switch (checkpointList[i].Type)
                        {
                            case CheckpointType.Start:
                                // ContentManager caches loaded assets, so these per-frame Load
                                // calls return the already loaded texture after the first one.
                                // Each checkpoint marker is placed at its world position plus
                                // worldRef.
                                SpriteBatch.Draw(Content.Load<Texture2D>("Tools/toolPlay"), checkpointList[i].Position + worldRef, Color.White);
                                startFound = true;
                                break;
                            case CheckpointType.Midpoint:
                                SpriteBatch.Draw(Content.Load<Texture2D>("Tools/checkpoint"), checkpointList[i].Position + worldRef, Color.White);
                                break;
                            case CheckpointType.End:
                                SpriteBatch.Draw(Content.Load<Texture2D>("Tools/toolEnd"), checkpointList[i].Position + worldRef, Color.White);
                                break;
                        }
                    }

                    if (!startFound)
                        SpriteBatch.DrawString(menuFont, "- NO START POINT CREATED -", new Vector2(640, 500), Color.Red, 0, menuFont.MeasureString("- NO START POINT CREATED -") / 2, 1, SpriteEffects.None, 0);

                    // The cursor cell is mouseEdit on a 64-pixel grid, offset by worldRef and
                    // nudged 5 pixels up and left. For example, mouseEdit (2, 3) with worldRef
                    // (-100, 0) gives (28, 192) - (5, 5) = (23, 187). The icon is the selected
                    // tool of the current toolbox panel, tinted lime at half alpha.
                    SpriteBatch.Draw(toolBox.Panels[toolBox.Panel].tools[toolBox.Panels[toolBox.Panel].Selection].Icon, new Vector2(worldRef.X + mouseEdit.X * 64, worldRef.Y + mouseEdit.Y * 64) - new Vector2(5,5), Color.Lime * (128 / 255f));
                    SpriteBatch.DrawString(controllerFont, "'", new Vector2(worldRef.X + mouseEdit.X * 64, worldRef.Y + mouseEdit.Y * 64) + new Vector2(33, 83), Color.White, 0, controllerFont.MeasureString("'") / 2, 0.5f, SpriteEffects.None, 0);
                    
                    SpriteBatch.End();

                    for (int i = 0; i < rigidList.Count; i++)
                        rigidList[i].Draw();

                    SpriteBatch.Begin();

                    // Each arrow compares worldRef with its value from the previous editor frame
                    // and marks the direction the view moved since then. An X increase shows the
                    // left arrow, a decrease the right one; a Y increase shows the top arrow, a
                    // decrease the bottom one.
                    if (worldRef.X > prevWorldRef.X)
                        SpriteBatch.Draw(arrow, new Vector2(45, 360), null, Color.Red * (96 / 255f), MathHelper.ToRadians(-90), new Vector2(32), 1, SpriteEffects.None, 0);

                    if (worldRef.X < prevWorldRef.X)
                        SpriteBatch.Draw(arrow, new Vector2(1235, 360), null, Color.Red * (96 / 255f), MathHelper.ToRadians(90), new Vector2(32), 1, SpriteEffects.None, 0);

                    if (worldRef.Y > prevWorldRef.Y)
                        SpriteBatch.Draw(arrow, new Vector2(640, 45), null, Color.Red * (96 / 255f), 0, new Vector2(32), 1, SpriteEffects.None, 0);

                    if (worldRef.Y < prevWorldRef.Y)
                        SpriteBatch.Draw(arrow, new Vector2(640, 540), null, Color.Red * (96 / 255f), MathHelper.ToRadians(180), new Vector2(32), 1, SpriteEffects.None, 0);

                    SpriteBatch.End();
                    // toolBox.Draw runs after the batch ends, so the toolbox sits on top of the
                    // editor view and handles its own batch.
                    toolBox.Draw(); 
                                        
                    // This update must come after the arrow checks. Moving it earlier would make
                    // both values equal and no arrow would ever show.
                    prevWorldRef = worldRef;

                    break;

                case GameState.EditSelect:
                    SpriteBatch.Begin();
                    editselectMenu.Draw();
                    SpriteBatch.End();
                    break;

                case GameState.Exit:

                    SpriteBatch.Begin();
                    SpriteBatch.Draw(screenShot, Vector2.Zero, Color.White);

                    // mBox is drawn here without a null check, so it has to be set before the game
                    // enters the Exit state.
                    mBox.Draw();
                    SpriteBatch.End();

                    break;

                case GameState.Slideshow:

                    GraphicsDevice.Clear(Color.White);

                    SpriteBatch.Begin();
                    currentSlideshow.Draw();
                    // The arrow is rotated 90 degrees about its own centre and drawn at the right
                    // side of the screen, with a controllerFont glyph beside it.
                    SpriteBatch.Draw(arrow, new Vector2(1120, 360), null, Color.White, MathHelper.ToRadians(90), new Vector2(arrow.Width, arrow.Height) / 2, 1, SpriteEffects.None, 1);
                    SpriteBatch.DrawString(controllerFont, "'", new Vector2(1080,430), Color.White, 0, controllerFont.MeasureString("'"), 0.75f, SpriteEffects.None, 1);
                    SpriteBatch.End();

                    break;

                case GameState.BetweenLevels:

                    // The totals are rebuilt from currentLevel every frame. Fossils count only
                    // pickups whose type is exactly "Fossil", and the kill total is the number of
                    // enemies listed in the level.
                    int totalFossilCount = 0;
                    int totalKillCount = 0;

                    int experienceCount = 0;

                    foreach (var ins in currentLevel.Pickups)
                    {
                        if (ins.type == "Fossil")
                            totalFossilCount++;
                    }

                    foreach (var ins in currentLevel.Enemies)
                    {
                        totalKillCount++;
                    }

                    // Bonus XP is 5 per fossil and 3 per coolant, plus 20 with no deaths and 10 if
                    // every enemy was killed. For example, 4 fossils, 2 coolant, 0 deaths and 7 of
                    // 7 kills give 20 + 6 + 20 + 10 = 56.
                    experienceCount = fossilDisplay * 5;
                    if (thePlayer.CoolantCount != 0)
                        experienceCount += thePlayer.CoolantCount * 3;
                    if (deathDisplay == 0)
                        experienceCount += 20;
                    if (killDisplay == totalKillCount)
                        experienceCount += 10;

                    GraphicsDevice.Clear(Color.White);
                    SpriteBatch.Begin();

                    betweenLevelMenu.Draw();

                    // The backing panel is centred at (640, 235) and stretched 2.3 times
                    // vertically, behind the stats text.
                    SpriteBatch.Draw(backing, new Vector2(640, 235), null, Color.White, 0, new Vector2(backing.Width,backing.Height) / 2, new Vector2(1, 2.3f), SpriteEffects.None,1);

                    SpriteBatch.DrawString(menuFont, "Kills: ", new Vector2(450, 100), Color.White);
                    SpriteBatch.DrawString(menuFont, killDisplay.ToString() + "/" + totalKillCount.ToString(), new Vector2(650, 100), Color.White);

                    SpriteBatch.DrawString(menuFont, "'Splosions: ", new Vector2(450, 175), Color.White);
                    SpriteBatch.DrawString(menuFont, deathDisplay.ToString(), new Vector2(650, 175), Color.White);

                    SpriteBatch.DrawString(menuFont, "Fossils: ", new Vector2(450, 250), Color.White);
                    SpriteBatch.DrawString(menuFont, fossilDisplay.ToString() + "/" + totalFossilCount.ToString(), new Vector2(650, 250), Color.White);

                    SpriteBatch.DrawString(menuFont, "Level time: ", new Vector2(450, 325), Color.White);
                    // The last four characters of the time's string form are dropped before
                    // display. A string shorter than four characters would make Remove throw
                    // ArgumentOutOfRangeException.
                    SpriteBatch.DrawString(menuFont, levelTime.ToString().Remove(levelTime.ToString().Length - 4, 4), new Vector2(650, 325), Color.White);

                    SpriteBatch.DrawString(menuFont, "Bonus XP: ", new Vector2(450, 400), Color.White);
                    SpriteBatch.DrawString(menuFont, experienceCount.ToString(), new Vector2(650, 400), Color.White);

                    SpriteBatch.DrawString(controllerFont, "'", new Vector2(500, 450), Color.White);

                    // The player's bonus experience is set from this screen's figures on every
                    // frame it is drawn. Code reading it afterwards relies on this state having
                    // been drawn at least once.
                    thePlayer.bonusExperience = experienceCount;

                    SpriteBatch.End();

                    break;

                case GameState.Credits:
                    GraphicsDevice.Clear(Color.Black);

                    SpriteBatch.Begin();
                    // The credits scroll with worldRef.Y. The second image sits 800 pixels below
                    // the first, and the logo is centred at half size 150 pixels below the top.
                    SpriteBatch.Draw(credits1, new Vector2(320, worldRef.Y), Color.White);
                    SpriteBatch.Draw(credits2, new Vector2(320, worldRef.Y + 800), Color.White);
                    SpriteBatch.Draw(logo, new Vector2(640, worldRef.Y + 150), null, Color.White, 0, new Vector2(logo.Width, logo.Height) / 2, 0.5f, SpriteEffects.None, 1);
                    SpriteBatch.End();

                    break;

                case GameState.Help:

                    SpriteBatch.Begin();
                    SpriteBatch.Draw(help, Vector2.Zero, Color.White);
                    SpriteBatch.End();

                    break;
            }

            base.Draw(gameTime);
            // dt is the elapsed time of the frame just drawn, in seconds. It is set after all
            // drawing, so the drawing above sees the previous frame's value.
            dt = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // The frame rate is the reciprocal of the elapsed time, so about 0.0167 seconds gives
            // 60 after truncation to int.
            int fps = (int)(1 / gameTime.ElapsedGameTime.TotalSeconds);
            Window.Title = "Dino Splode | FPS : " + fps.ToString() + " | " + splodePointsRotator.ToString();
        }

        /// <summary>
        /// Kept as a field, so the same BlendState object serves every DrawLights call instead of a
        /// new one being built each frame.
        /// </summary>
        readonly BlendState lightBlend = new BlendState { ColorSourceBlend = Blend.DestinationColor, AlphaSourceBlend = Blend.DestinationColor, ColorDestinationBlend = Blend.One, AlphaDestinationBlend = Blend.One };

        private void DrawLights()
        {

            // lightBlend multiplies the light target by what is already drawn (DestinationColor)
            // and adds the scene back (One). The result is light times scene plus scene, so lit
            // areas get brighter and unlit areas stay as they are. The blend belongs to this batch
            // only, so it does not carry over to later batches.
            SpriteBatch.Begin(SpriteSortMode.Deferred, lightBlend);
            // The light target is drawn at the origin, unscaled and with a white tint, so its
            // colours enter the blend unchanged and line up pixel for pixel with the scene.
            SpriteBatch.Draw(lightTarget, Vector2.Zero, Color.White);

            SpriteBatch.End();

        }

        #endregion
    }
}
