/*
 * Saves player progress as XML, draws the experience and damage HUD, steps through a campaign
 * loaded from XML, revives the player at the last checkpoint, blurs the rendered scene, and moves
 * the camera for named levels. These members share worldRef, thePlayer and the campaign cursor
 * (campaignPosition and subProgression). LoadCampaign has to fill mainCampaign before
 * ProgressCampaign indexes into it. RevivePlayer rebuilds worldRef from the checkpoint and then,
 * for locked levels, hands it to LockCamera, which shifts it by a per-level offset. BlurScreenShot
 * reads buffer and leaves the blurred result in screenShot.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace SplodeFramework
{
    public partial class DinoSplode : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Writes every passed stat into one save file; the stat values are stored as given.
        /// </summary>
        public void UpdateSaveGame(int level, int world, int currentXP, int xpBeforeLeveling, float maxHealth, short fireDamage, short iceDamage, short acidDamage, short lightningDamage, float heatResistance, int playerLevel)
        {
            XMLTypes.SaveGame saveFile = new XMLTypes.SaveGame();

            try
            {
                //OutputStream
                 using (StorageContainer container = device.OpenContainer("SplodeFramework")){

                     // The Savegames folder must exist before File.Open, because FileMode.Create
                     // makes the file but not its directory.
                     if (!Directory.Exists(container.Path + "/Savegames"))

                         Directory.CreateDirectory(container.Path + "/Savegames");

                    // FileMode.Create replaces any existing savegame.xml, so there is a single
                    // save slot and each call overwrites it.
                    FileStream myStream = File.Open(container.Path + "/Savegames/savegame.xml", FileMode.Create, FileAccess.Write);
             

                    saveFile.acidDamage = acidDamage;
                    saveFile.currentXP = currentXP;
                    saveFile.fireDamage = fireDamage;
                    saveFile.heatResistance = heatResistance;
                    saveFile.iceDamage = iceDamage;
                    saveFile.Level = level;
                    saveFile.lightningDamage = lightningDamage;
                    saveFile.maxHealth = maxHealth;
                    saveFile.playerLevel = playerLevel;
                    saveFile.World = world;

                    saveFile.xpBeforeLeveling = xpBeforeLeveling;

                    // The serializer writes the public members of XMLTypes.SaveGame to the stream
                    // as XML.
                    XmlSerializer serializer = new XmlSerializer(typeof(XMLTypes.SaveGame));
                    serializer.Serialize(myStream, saveFile);

                    myStream.Close();
                 }
            }
            catch (Exception e)
            {
                // A failed save is only traced, so the game carries on as if nothing went wrong.
                System.Diagnostics.Trace.WriteLine("FILE COULD NOT BE OPENED");
                System.Diagnostics.Trace.WriteLine(e.Message);
                
            }
        }

        public void LoadGame()
        {
       
        }

        public void DrawExperiencePoints()
        {
           

            //Draws experience points earned from dying



            SpriteBatch.Begin();


            // Shows progress as current experience over the amount needed, e.g. "Exp: 40/100".
            SpriteBatch.DrawString(menuFont, "Exp: " + thePlayer.CurrentExperience.ToString() + "/" + thePlayer.ExperienceBeforeLevelling.ToString(), new Vector2(450, 640), Color.Black);
            SpriteBatch.DrawString(menuFont, "Level: " + thePlayer.CurrentLevel.ToString(), new Vector2(450, 670), Color.Black);
            SpriteBatch.DrawString(menuFont, thePlayer.FireDamageCounter.ToString(), new Vector2(650, 670), Color.Red);
            SpriteBatch.DrawString(menuFont, thePlayer.LightningDamageCounter.ToString(), new Vector2(700, 670), Color.Yellow);
            SpriteBatch.DrawString(menuFont, thePlayer.AcidDamageCounter.ToString(), new Vector2(750, 670), Color.Green);
            SpriteBatch.DrawString(menuFont, thePlayer.IceDamageCounter.ToString(), new Vector2(800, 670), Color.Blue);
            SpriteBatch.DrawString(menuFont, thePlayer.MaxHealth.ToString(), new Vector2(850, 670), Color.Black);
            SpriteBatch.DrawString(menuFont, thePlayer.HeatResistanceCounter.ToString(), new Vector2(900, 670), Color.White);

            SpriteBatch.DrawString(menuFont, thePlayer.CoolantCount.ToString(), new Vector2(1000, 670), Color.Firebrick);

            // The "+N exp" popup draws only while StillDrawingExp is set and there is a positive
            // amount held.
            if (thePlayer.StillDrawingExp && thePlayer.ExperienceHolder > 0)
            {
                // Scaling by 1f leaves the colour fully opaque.
                Color exp = Color.Black * 1f;
                SpriteBatch.DrawString(menuFont, "+" + thePlayer.ExperienceHolder + "exp", new Vector2(640, 400), exp);
                // ExperienceCounter counts calls, so the popup's lifetime is measured in drawn
                // frames.
                thePlayer.ExperienceCounter += 1;
            }
            // After 200 counted frames the popup turns off and the counter resets. The check runs
            // even when nothing was drawn.
            if (thePlayer.ExperienceCounter >= 200)
            {
                
                thePlayer.StillDrawingExp = false;
                thePlayer.ExperienceCounter = 0;
            }

            SpriteBatch.End();

        }





        #region Campaign logic

        /// <summary>
        /// Advances campaign and creates new slideshow if necessary
        /// </summary>
        public void ProgressCampaign()
        {
            // The cursor moves to the next entry inside the current campaign item. When that
            // item's value list runs out, it moves to the next item and starts again at entry 0.
            // For an item with 3 values, subProgression 2 becomes 3, which is at least 3, so the
            // next item starts at entry 0.
            subProgression++;

            if (subProgression >= mainCampaign.Items[campaignPosition].value.Count)
            {
                campaignPosition++;
                subProgression = 0;
            }

            //End of campaign detection
            
            if (campaignPosition >= mainCampaign.Items.Count)
            {
                // Stepping past the last item ends the campaign and switches to credits before
                // anything indexes past the end of Items.
                this.newGameState = GameState.Credits;
                return;
            }

            //details tile detection
            if (mainCampaign.Items[campaignPosition].key == 0)
            {
                // Key 0 marks a gameplay item. Its current entry names the level to start after
                // the old one is cleared.
                this.newGameState = GameState.Gameplay;
                levelLoader.ClearLevel();
                levelLoader.StartLevel(mainCampaign.Items[campaignPosition].value[subProgression], false);
                transitionTimer = 20;
                // The new checkpoint is built after StartLevel so that it uses the new level's
                // PlayerStart.
                this.lastCheckpoint = new Checkpoint(CheckpointType.Start, currentLevel.PlayerStart, this);
                return;

            }
            //sotry tile detection
            if (mainCampaign.Items[campaignPosition].key == 1)
            {
                // Key 1 marks a story item. All of its values become the slideshow's slides, not
                // just the current entry.
                this.newGameState = GameState.Slideshow;
                this.currentSlideshow = new Slideshow(mainCampaign.Items[campaignPosition].value.ToArray(), "", this);

            }
        }


        /// <summary>
        /// Loads a campaign from XML
        /// </summary>
        public void LoadCampaign()
        {
            string levelContainer;

            // Trial mode loads its own, separate campaign file from the title's Content folder.
            if(!trialMode)
            levelContainer = Path.Combine(StorageContainer.TitleLocation, "Content/MainCampaign.xml");
            else
             levelContainer = Path.Combine(StorageContainer.TitleLocation, "Content/TrialCampaign.xml");

            FileStream myStream = new FileStream(levelContainer, FileMode.Open, FileAccess.Read);

            XmlSerializer serializer = new XmlSerializer(typeof(XMLTypes.Campaign));

            // This replaces mainCampaign as a whole but leaves campaignPosition and subProgression
            // untouched.
            mainCampaign = (XMLTypes.Campaign)serializer.Deserialize(myStream);

            myStream.Close();

        }

        #endregion


        //Revives player
        public void RevivePlayer()
        {
            // This puts the checkpoint at screen centre: a checkpoint at (1000, 500) gives
            // worldRef = (SCREEN_WIDTH/2 − 1000, SCREEN_HEIGHT/2 − 500), using integer halves.
            worldRef = -lastCheckpoint.Position + new Vector2(SCREEN_WIDTH / 2, SCREEN_HEIGHT / 2);

            if (thePlayer.cameraLocked)
            {
                // In a locked level the player is reset to the rebuilt worldRef. LockCamera then
                // applies its offset to that fresh value, so the offset is not stacked on top of
                // an earlier one.
                thePlayer.Reset(worldRef, true);
                LockCamera(currentLevel.Name);


            }

            else
                thePlayer.Reset(lastCheckpoint.Position, true);

                // Despite the indentation, these resets run in both branches: shake stops, the
                // transition restarts at 20 and the points counters go back to zero.
                shakeTimer = 0;
                transitionTimer = 20;
                splodePoints = 0;
                prevPoints = 0;

        }

     //Blurs the screen
        public void BlurScreenShot()
        {
            // Puts the scene into a texture 
            GraphicsDevice.SetRenderTarget(screenshotTarget);
            // The blur passes draw over the whole target, so the clear only sets the starting
            // contents.
            GraphicsDevice.Clear(Color.Black);
            SpriteBatch.Begin();
            SpriteBatch.Draw(buffer, Vector2.Zero, Color.White);
            SpriteBatch.End();

            // Apply Horizontal blur 
            GraphicsDevice.SetRenderTarget(blurTarget);
            GraphicsDevice.Clear(Color.Black);
            // An offset of 1/SCREEN_WIDTH is one pixel in texture coordinates, so this pass
            // samples neighbours along x only.
            SetBlurEffectParameters(1.0f / SCREEN_WIDTH, 0);
            // BlendState.Opaque overwrites the target so the blurred result does not blend with
            // the cleared black.
            SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, null, null, null, blurEffect);
            // The scene is read from screenshotTarget and written to blurTarget, because a pass
            // cannot sample the target it is drawing into.
            SpriteBatch.Draw(screenshotTarget, new Rectangle(0, 0, SCREEN_WIDTH, SCREEN_HEIGHT), Color.White);
            SpriteBatch.End();

            // Apply Vertical blur
            GraphicsDevice.SetRenderTarget(screenshotTarget);
            GraphicsDevice.Clear(Color.Black);
            // The second pass samples along y and writes back into screenshotTarget. Two one-axis
            // passes together give a two-axis blur.
            SetBlurEffectParameters(0, 1.0f / SCREEN_HEIGHT);
            SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, null, null, null, blurEffect);
            SpriteBatch.Draw(blurTarget, new Rectangle(0, 0, SCREEN_WIDTH, SCREEN_HEIGHT), Color.White);
            SpriteBatch.End();

            // Back to the back buffer; the target now holds the blurred scene as a texture
            GraphicsDevice.SetRenderTarget(null);
            
            // screenShot is set to the render target that now holds the result of both passes.
            screenShot = screenshotTarget;
        }

        //Locks camera in specific locations
        public void LockCamera(string levelName)
        {
            // The level name is matched exactly. Any name not listed unlocks the camera and leaves
            // worldRef as it is.
            switch (levelName)
            {
                case "Magnus": thePlayer.cameraLocked = true;

                    // The subtraction moves worldRef relative to its current value: here x drops
                    // by 576 and y rises by 290. Calling this twice would shift it twice.
                    worldRef -= new Vector2(576f, -290f);

                    thePlayer.prevLocked = true;

                    thePlayer.cameraLockedPosition = new Vector2(-500, 0);
                    // PreviousPosition is set to the locked position, so the player's previous and
                    // locked positions match before Reset.
                    thePlayer.PreviousPosition = thePlayer.cameraLockedPosition;
                    thePlayer.Reset(new Vector2(0, 0), false);

                    // Stops fakeDino's horizontal motion whenever the camera locks.
                    fakeDino.xSpeed = 0;
                    break;

                case "Leela": thePlayer.cameraLocked = true;
                    thePlayer.prevLocked = true;

                   worldRef -= new Vector2(480, 64);

                    thePlayer.cameraLockedPosition = new Vector2(128, 260);
                    thePlayer.PreviousPosition = thePlayer.cameraLockedPosition;
                    thePlayer.Reset(new Vector2(0, 0), false);

                    fakeDino.xSpeed = 0;
                    break;

                case "Nuk-Luk": thePlayer.cameraLocked = true;
                    thePlayer.prevLocked = true;
                    worldRef -= new Vector2(255, 164);
                    thePlayer.cameraLockedPosition = new Vector2(128, 260);
                    thePlayer.PreviousPosition = thePlayer.cameraLockedPosition;
                    thePlayer.Reset(new Vector2(0, 0), false);
                     fakeDino.xSpeed = 0;
                    break;

                case "Scourge Robotron": thePlayer.cameraLocked = true;

                    thePlayer.prevLocked = true;
                    worldRef -= new Vector2(1088, 1368);
                    thePlayer.cameraLockedPosition = new Vector2(78, 560);
                    thePlayer.PreviousPosition = thePlayer.cameraLockedPosition;
                    thePlayer.Reset(new Vector2(0, 0), false);
                     fakeDino.xSpeed = 0;
                    break;

                case "Parallox": thePlayer.cameraLocked = true;

                    thePlayer.prevLocked = true;
                    worldRef -= new Vector2(387, -44);
                    thePlayer.cameraLockedPosition = new Vector2(78, 470);
                    thePlayer.PreviousPosition = thePlayer.cameraLockedPosition;
                    thePlayer.Reset(new Vector2(0, 0), false);
                     fakeDino.xSpeed = 0;
                    break;

                // Only cameraLocked is cleared here; prevLocked and cameraLockedPosition keep the
                // values from any earlier lock.
                default: thePlayer.cameraLocked = false;

                    break;
            }
        }

        //Lerps camera
        public void LerpCamera()
        {
            // Copies the current worldRef and locked camera position onto the player before
            // setting Lerping, so both values are already in place when the flag is read.
            thePlayer.storedref = this.worldRef;

            thePlayer.storedcamera = thePlayer.cameraLockedPosition;
            thePlayer.Lerping = true;
        }
    }
}
