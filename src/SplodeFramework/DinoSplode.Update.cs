/*
 * Advances the game by one frame. It first keeps a storage device selected and commits any state
 * change requested through newGameState. It then runs the shared systems (fullscreen, Escape,
 * trial status, audio volume, music looping) and the branch for the current gameState. Gameplay is
 * a fixed chain of updates in which enemies, ragdolls, rigid bodies, breakables and terrain chunks
 * collide with each other, with the player and with projectiles. Hits are queued in removeList,
 * destroyList and gibdestroyList and only taken out of the live lists after the loops that index
 * them. Menu states build their Menu or MessageBox once, when the field is null, and draw the
 * background into menuTarget; input states are stored at the end so the next frame can detect
 * presses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Threading;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace SplodeFramework
{
    public partial class DinoSplode : Game
    {
        #region Functions

        /// <summary>
        /// Called once per frame by the framework. Branches never assign gameState directly; they
        /// set newGameState, and the change is committed near the top of the next call. Because of
        /// that, a state's code always starts with its menus already reset, and it sees a whole
        /// frame of input of its own rather than the input that triggered the change.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // A device that has been unplugged is dropped here, so the selector below can ask for
            // a new one in the same frame.
            if (device != null && !device.IsConnected)
            {
                device = null;
            }
            // The storage selector opens only when no device is held, no Guide screen is up, no
            // request is already pending, and the game is past the intro video and the start
            // screen. GameSaveRequested stays true while the asynchronous result is outstanding,
            // which keeps the selector from being opened a second time on the following frames.
            if (device == null && !Guide.IsVisible && GameSaveRequested == false && gameState != GameState.StartScreen && gameState != GameState.IntroVid)
            {
                GameSaveRequested = true;
                result = Guide.BeginShowStorageDeviceSelector(controllerIndex, null, null);
            }
            // Once the selector completes, the chosen device is stored and the pending flag is
            // cleared. mainMenu is set to null so the main menu is rebuilt and checks the new
            // device for save files.
            if (GameSaveRequested == true && result.IsCompleted)
            {
                device = Guide.EndShowStorageDeviceSelector(result);
                GameSaveRequested = false;
                mainMenu = null;
            }
            bool needsRefresh = false;
            // A requested state change is committed here, before the state switch, so the new
            // state's branch runs in this same frame. The checks below read the old gameState and
            // editselectMenu, so they must come before gameState is overwritten.
            if (newGameState != gameState)
            {
                // Clearing betweenLevelMenu makes the BetweenLevels branch rebuild it on entry,
                // which plays the completion cue, takes and blurs a new screenshot and restarts
                // the kill and death tallies from 0.
                if (newGameState == GameState.BetweenLevels)
                {
                    betweenLevelMenu = null;
                }
                // Leaving EditSelect with selection 0, the PLAY button, records prevSelection 1.
                // The LevelLoad branch reads it to choose the button spacing and whether each user
                // level button plays or edits its level, then sets it back to 0.
                if (gameState == GameState.EditSelect && editselectMenu.Selection == 0)
                {
                    prevSelection = 1;
                }

                // The credits start with worldRef.Y at SCREEN_HEIGHT; the Credits branch then
                // moves it upward every frame until it passes its end value.
                if (newGameState == GameState.Credits) worldRef.Y = SCREEN_HEIGHT;

                if (newGameState == GameState.LevelLoad && gameState == GameState.EditSelect &&
                    editselectMenu.Selection == 0) needsRefresh = true;
                // Menus are reset before prevGameState is updated. Back, Return and No buttons,
                // the Exit message box and the Marketplace branch later use prevGameState to go
                // back to the state left here.
                ResetMenus();
                prevGameState = gameState;
                gameState = newGameState;
            }

            // The device checks run a second time after the state change, so a state entered this
            // frame, for example MainMenu from StartScreen, can open the selector at once instead
            // of a frame later.
            if (device != null && !device.IsConnected)
            {
                device = null;
            }

            if (device == null && !Guide.IsVisible && GameSaveRequested == false && gameState != GameState.StartScreen && gameState != GameState.IntroVid)
            {
                GameSaveRequested = true;
                result = Guide.BeginShowStorageDeviceSelector(controllerIndex, null, null);
            }
            if (GameSaveRequested == true && result.IsCompleted)
            {
                device = Guide.EndShowStorageDeviceSelector(result);
                GameSaveRequested = false;
                mainMenu = null;
            }
            // Created lazily on the first frame; LoadGame, LevelLoad and Editor call through
            // levelLoader, so it has to exist before the switch runs.
            if (levelLoader == null) levelLoader = new LevelLoader(this);
            
            #region Fullscreen


            // Fullscreen is applied only when the flag is set and the device is still windowed, so
            // ApplyChanges runs once per switch; nothing here returns to windowed mode.
            if (fullscreen == true && graphics.IsFullScreen == false)
            {
                graphics.IsFullScreen = true;
                graphics.ApplyChanges();
            }

            #endregion

            #region Common Systems

            KeyboardState keyState = Keyboard.GetState();
            // Escape exits from any state, and it is checked before any state code runs.
            if (keyState.IsKeyDown(Keys.Escape)) { Exit(); }

            // When trial status differs from the cached value, the campaign is reloaded and
            // mainMenu is cleared, so the menu is rebuilt with the trial or full set of buttons on
            // the next MainMenu frame.
            if (trialMode != Guide.IsTrialMode)
            {
                trialMode = Guide.IsTrialMode;
                LoadCampaign();
                mainMenu = null;
            }

            // The audio engine is updated every frame, and the Default category volume is set
            // again each frame from soundLevel, so a change to soundLevel is heard on the next
            // frame. For example, soundLevel 0.5 gives half of NORMAL_VOLUME.
            audioEngine.Update();
            AudioCategory cat = audioEngine.GetCategory("Default");
            cat.SetVolume(NORMAL_VOLUME * soundLevel);

            // During gameplay, once the intro track has finished and MediaPlayer reports Stopped,
            // the loop track starts and repeats. playingIntro is cleared so the loop is started
            // only once for each intro.
            if (MediaPlayer.State == MediaState.Stopped && gameState == GameState.Gameplay && playingIntro == true && loop != null)
            {
                MediaPlayer.Play(loop);
                playingIntro = false;
                MediaPlayer.IsRepeating = true;
            }

            #endregion
            
            switch (gameState)
            {
                case GameState.IntroVid:
                    // The intro is cut 500 milliseconds before its end and hands over to the start
                    // screen. Until then it is restarted whenever the video player is not playing,
                    // which also starts it on the first frame in this state.
                    if (videoPlayer.PlayPosition >= titleVideo.Duration - new TimeSpan(0,0,0,0,500))
                    {
                        newGameState = GameState.StartScreen;
                    }
                    else
                    {
                        if (videoPlayer.State != MediaState.Playing)
                            videoPlayer.Play(titleVideo);
                    }
                    break;
                #region Gameplay
                case GameState.Gameplay:

                    #region Level Intro

                    // levelIntroTimer counts frames down to 0. Once it drops below 100, the
                    // banner's Y eases toward -(WORLD_HEIGHT / 7.2) by ten percent of the
                    // remaining gap each frame: Lerp(target, y, 0.9) equals target + 0.9 * (y -
                    // target), so with target -100 and y 100 the next y is 80, then 62.
                    if (levelIntroTimer > 0)
                    {
                        levelIntroTimer--;
                        if (levelIntroTimer < 100)
                        {
                            levelIntroPosition.Y = MathHelper.Lerp(-(WORLD_HEIGHT / 7.2f), levelIntroPosition.Y, 0.9f);
                        }
                    }

                    #endregion

                    #region Shadow Management



                    // Every shadow starts the frame inactive; shadowManager.ApplyShadows runs near
                    // the end of this branch, after all the updates in between.
                    for (int i = 0; i < shadowList.Count; i++)
                    {
                        shadowList[i].active = false;
                    }

                    #endregion

                    #region Timers
                    // Level time only grows while fakeDino.xSpeed is 0. The same check gates enemy
                    // updates and heat gain further down, so time, enemies and heat all stand
                    // still while fakeDino is moving.
                    if (fakeDino.xSpeed == 0f)
                    {
                        levelTime += gameTime.ElapsedGameTime;
                    }
                    #endregion

                    // Checkpoints are updated only while the player is alive.
                    if (!thePlayer.IsDead)
                    {
                        for (int i = 0; i < checkpointList.Count; i++)
                        {
                            checkpointList[i].Update();
                        }
                    }
                    #region Clearing Lists
                    // The per-frame queues are emptied before any loop can add to them. Everything
                    // queued during this frame is taken out of the live lists later in this same
                    // frame.
                    removeList.Clear();
                    destroyList.Clear();
                    breakList.Clear();
                    gibdestroyList.Clear();
                    #endregion

                    CameraShake(75.0f);
                    //Quick Test
                    if (GamePad.GetState(controllerIndex).ThumbSticks.Right.X != 0.0f || GamePad.GetState(controllerIndex).ThumbSticks.Right.Y != 0.0f || keyState.IsKeyDown(Keys.LeftShift))
                    {
                        // The attack menu only receives updates while the right stick is off
                        // centre on either axis or Left Shift is held.
                        attackMenu.Update();
                    }
                    #region Main Updates

                    #region Ragdoll Updates
                    // Each rigid body decides whether it is active before any collision code in
                    // this frame reads Active.
                    for (int rt = 0; rt < rigidList.Count; rt++)
                    {
                        rigidList[rt].CheckActive();
                    }
                    #endregion

                    #region Enemy Update and Collision Section
                    for (int i = 0; i < enemyList.Count; i++)
                    {
                        // Enemies not yet activated check whether they are on screen on every
                        // frame.
                        if (!enemyList[i].activated)
                            enemyList[i].IsOnScreen();

                        // Babi enemies update on every frame regardless of visibility, activation
                        // or fakeDino. Other enemies update only when visible, activated and while
                        // fakeDino is still; in every other case their position is set back to
                        // PreviousPosition, so they hold in place.
                        if (enemyList[i].theType == Enemy.EnemyType.Babi)
                        {
                            enemyList[i].Update(worldRef);
                        }
                        else if (enemyList[i].IsVisible() && enemyList[i].activated == true && fakeDino.xSpeed == 0f)
                        {
                            enemyList[i].Update(worldRef);
                            // Rope bridge push-back applies to living enemies and to dead ones
                            // whose death animation has not yet reached its frame count. Only
                            // bridges on screen are tested, and the correction returned by
                            // CheckWorldCollision is subtracted twice, so the enemy moves back by
                            // double the reported amount.
                            if (!enemyList[i].isDead || (enemyList[i].currentCycle == CurrentCycle.Dead && enemyList[i].ectype.currentFrame != enemyList[i].ectype.CurrentAnimationFrameCount))
                            {
                                for (int k = 0; k < ragdollList.Count; k++)
                                {
                                    if (ragdollList[k].IsRopeBridge && ragdollList[k].IsOnScreen())
                                    {
                                        enemyList[i].position -= 2 * ((RopeBridge)ragdollList[k]).CheckWorldCollision(enemyList[i].Collision);
                                    }
                                }
                            }
                        }
                        else
                        {
                            enemyList[i].position = enemyList[i].PreviousPosition;
                        }
                    }
                    #endregion

                    #region Ragdolls
                    // Update ragdolls.
                    for (int r = 0; r < ragdollList.Count; ++r)
                    {
                        // Ragdolls off screen are neither updated nor checked against the player.
                        if (ragdollList[r].IsOnScreen())
                        {
                            ragdollList[r].Update();
                            ragdollList[r].CheckPlayerCollision(thePlayer.Collision);
                        }
                    }
                    #endregion

                    #region World Collision and Updates (includes level bounds)
                    for (int i = 0; i < blockList.Count; ++i)
                    {
                        // Animated blocks update. Static blocks do nothing here except
                        // BottomBounds, which revives the player once its screen Y, Collision.Y +
                        // worldRef.Y, rises above half of WORLD_HEIGHT.
                        if (blockList[i].isAnimated)
                        {
                            blockList[i].Update();
                        }
                        else if (blockList[i] is BottomBounds)
                        {
                            if (blockList[i].Collision.Y + worldRef.Y < WORLD_HEIGHT / 2)
                            {
                                RevivePlayer();
                            }
                        }
                    }

                    // Sand and water blocks update only while visible.
                    for (int i = 0; i < sandBlockList.Count; ++i)
                    {
                        if (sandBlockList[i].IsVisible())
                        {
                            sandBlockList[i].Update();
                        }
                    }

                    for (int i = 0; i < waterBlockList.Count; ++i)
                    {
                        if (waterBlockList[i].IsVisible())
                        {
                            waterBlockList[i].Update();
                        }
                    }

                    // Death blocks test the player by screen distance from the block's first
                    // collision point plus worldRef. With the camera free the test point is the
                    // centre of the world view; with it locked it is cameraLockedPosition. Within
                    // 64 units the player gets Heat 20000, Health 1 and SpikeDeath.
                    for (int i = 0; i < deathBlockList.Count; ++i)
                    {
                        if (deathBlockList[i].IsOnScreen())
                        {
                            if (!thePlayer.cameraLocked)
                            {
                                if (Vector2.Distance(deathBlockList[i].Collision[0] + worldRef, new Vector2(WORLD_WIDTH / 2, WORLD_HEIGHT / 2)) < 64)
                                {
                                    thePlayer.Heat = 20000;
                                    thePlayer.Health = 1;
                                    thePlayer.SpikeDeath = true;
                                }
                            }
                            else if (thePlayer.cameraLocked && Vector2.Distance(deathBlockList[i].Collision[0] + worldRef, thePlayer.cameraLockedPosition) < 64)
                            {
                                thePlayer.Heat = 20000;
                                thePlayer.Health = 1;
                                thePlayer.SpikeDeath = true;
                            }

                            // Enemies are tested against the same point without worldRef, since
                            // enemy positions are compared in world space. Only living, activated
                            // enemies with willCollide set, within 64 units, are killed; Kill
                            // queues them in destroyList, which is applied after the gib pass.
                            for (int u = 0; u < enemyList.Count; u++)
                            {
                                if (!enemyList[u].isDead && enemyList[u].activated && enemyList[u].willCollide && Vector2.Distance(deathBlockList[i].Collision[0], enemyList[u].position) < 64)
                                {
                                    enemyList[u].Kill(ref destroyList);
                                }
                            }
                        }
                    }


                    // Breakables push the player only while visible, but enemies and rigid bodies
                    // are checked against every breakable, limited to those within WORLD_WIDTH /
                    // 5. Enemies use full distance, rigid bodies only the X distance.
                    for (int i = 0; i < breakableList.Count; ++i)
                    {
                        if (breakableList[i].IsVisible())
                        {
                            thePlayer.ApplyCollision(CheckCollision(breakableList[i].Collision, thePlayer.Collision, 0.925f, true));
                        }
                        for (int e = 0; e < enemyList.Count; e++)
                        {
                            if (enemyList[e].activated && enemyList[e].willCollide && !enemyList[e].isDead && Vector2.Distance(enemyList[e].position, breakableList[i].Position) < WORLD_WIDTH / 5)
                            {
                                enemyList[e].ApplyCollision(CheckCollision(enemyList[e].Collision, breakableList[i].Collision, 0.925f, false));
                            }
                        }

                        for (int g = 0; g < rigidList.Count; ++g)
                        {
                            if (rigidList[g].Active == true && MathHelper.Distance(rigidList[g].Position.X, breakableList[i].Position.X) < WORLD_WIDTH / 5)
                            {
                                rigidList[g].ApplyCollision(CheckCollision(rigidList[g].Collision, breakableList[i].Collision, 0.925f, false));
                            }
                        }
                    }

                    // Each active rigid body updates first and then collides, in order, with the
                    // player (only while on screen and the player is alive), with blockers and
                    // gates within WORLD_WIDTH / 10 on X, and with other active bodies within
                    // WORLD_WIDTH / 5 on X.
                    for (int rt = 0; rt < rigidList.Count; ++rt)
                    {
                        if (rigidList[rt].Active == true)
                        {
                            rigidList[rt].Update();
                            if (rigidList[rt].IsOnScreen() && !thePlayer.IsDead)
                            {
                                rigidList[rt].ApplyCollisionPlayer(CheckCollision(rigidList[rt].Collision, thePlayer.Collision, 0, true));
                            }
                            for (int rt2 = 0; rt2 < blockerList.Count; ++rt2)
                            {
                                if (MathHelper.Distance(blockerList[rt2].Position.X, rigidList[rt].Position.X) < WORLD_WIDTH/10)
                                {
                                    rigidList[rt].ApplyCollision(blockerList[rt2].CheckCollision(rigidList[rt].Collision));
                                }
                            }
                            for (int rt2 = 0; rt2 < gateList.Count; ++rt2)
                            {
                                if (MathHelper.Distance(gateList[rt2].collision[0].X, rigidList[rt].Position.X) < WORLD_WIDTH / 10)
                                {
                                    rigidList[rt].ApplyCollision(CheckCollision(rigidList[rt].Collision, gateList[rt2].collision, 0, false));
                                }
                            }
                            // The inner loop starts at rt, so each pair of bodies is examined once
                            // from its lower index, and only rigidList[rt] receives the response.
                            // The reference check skips the body itself.
                            for (int rt2 = rt; rt2 < rigidList.Count; ++rt2)
                            {
                                if (rigidList[rt2].Active == true && rigidList[rt] != rigidList[rt2] && MathHelper.Distance(rigidList[rt2].Position.X, rigidList[rt].Position.X) < WORLD_WIDTH / 5)
                                {
                                    rigidList[rt].ApplyCollision(rigidList[rt2].CheckCollision(rigidList[rt].Collision));
                                }
                            }
                        }
                    }

                    // splodePointsRotator is zeroed here and then counts, for this frame, every
                    // enemy and chunk pair that passes the range test in the loop below.
                    splodePointsRotator = 0;

                    // For each chunk, visible ones are tested against projectiles and the player.
                    // Rigid bodies and enemies are tested whenever IsWithinRange passes, whether
                    // the chunk is visible or not.
                    for (int c = 0; c < chunkList.Count; c++)
                    {
                        if (chunkList[c].IsVisible())
                        {
                            for (int p = 0; p < projectileList.Count; p++)
                            {
                                // Only player projectiles with useWorldRef collide with chunks.
                                // The acid cue depends on the player's current attack type, not on
                                // the projectile that hit.
                                if (projectileList[p].useWorldRef)
                                {
                                    if (CheckCollision(projectileList[p].collision, chunkList[c].Collision, 0, false).Overlap != 0.0f)
                                    {
                                        if (thePlayer.currentAttack.type == ProjectileAttackType.AcidStream)
                                        {
                                            soundBank.PlayCue("acidLanding");
                                        }
                                        projectileList[p].Destroy();
                                        removeList.Add(projectileList[p]);
                                        // Gibs are skipped for tag 99. random.Next() is never
                                        // negative, so random.Next() % 10 - 5 gives an X speed
                                        // from -5 to 4 and random.Next() % 10 - 10 gives a Y speed
                                        // from -10 to -1.
                                        if (projectileList[p].tag != 99)
                                            for (int i = 0; i < 3; ++i)
                                                gibList.Add(new RockGib(projectileList[p].Position, new Vector2(random.Next()%10-5, random.Next()%10-10), this));
                                    }
                                    else
                                    {
                                        // A projectile that misses this chunk is queued once its
                                        // screen position, Position + worldRef, lies more than
                                        // 2500 units from the origin. It can be queued by several
                                        // chunks in one frame; the removal pass below handles
                                        // repeats.
                                        if ((projectileList[p].Position + worldRef).Length() > 2500)
                                            removeList.Add(projectileList[p]);
                                    }
                                }
                            }

                            for (int ep = 0; ep < enemyProjectileList.Count; ep++)
                            {
                                // Tag 20 enemy projectiles skip chunk collision and the distance
                                // cut-off entirely.
                                if (enemyProjectileList[ep].useWorldRef && enemyProjectileList[ep].tag != 20)
                                {
                                    if (CheckCollision(enemyProjectileList[ep].collision, chunkList[c].Collision, 0, false).Overlap != 0.0f)
                                    {
                                        // Tags 10 and 69 play the rocket cue and are reset to tag
                                        // 0, so a later hit in the same frame does not play it
                                        // again. Tag 72 is never removed by terrain. Every other
                                        // tag is queued for removal, throws gibs unless it is tag
                                        // 99, and spawns the six fireball effects.
                                        if (enemyProjectileList[ep].tag == 10 || enemyProjectileList[ep].tag == 69)
                                        {
                                            soundBank.PlayCue("rocketExplode");
                                            enemyProjectileList[ep].tag = 0;
                                        }
                                        if (enemyProjectileList[ep].tag == 44)
                                        {
                                            soundBank.PlayCue("chemBomb");
                                        }
                                        if (enemyProjectileList[ep].tag != 72)
                                        {
                                            removeList.Add(enemyProjectileList[ep]);
                                            if (enemyProjectileList[ep].tag != 99)
                                                for (int i = 0; i < 3; ++i)
                                                    gibList.Add(new RockGib(enemyProjectileList[ep].Position, new Vector2(random.Next() % 10 - 5, random.Next() % 10 - 10), this));

                                            theParticleManager.fireballDrips.AddParticles(enemyProjectileList[ep].Position);
                                            theParticleManager.fireballCFlame.AddParticles(enemyProjectileList[ep].Position);
                                            theParticleManager.fireballFlash.AddParticles(enemyProjectileList[ep].Position);
                                            theParticleManager.fireballGlow.AddParticles(enemyProjectileList[ep].Position);
                                            theParticleManager.fireballSmoke.AddParticles(enemyProjectileList[ep].Position);
                                            theParticleManager.fireballSpark.AddParticles(enemyProjectileList[ep].Position);
                                        }
                                    }
                                    else
                                    {
                                        // Out-of-range enemy projectiles are dropped by the same
                                        // 2500 screen-distance test used for player projectiles.
                                        if ((enemyProjectileList[ep].Position + worldRef).Length() > 2500 && enemyProjectileList[ep].tag != 20)
                                            removeList.Add(enemyProjectileList[ep]);
                                    }
                                }
                            }

                            // A living player collides with the visible chunk; once dead, the
                            // collision goes to DeadDino instead.
                            if (!thePlayer.IsDead)
                            {
                                thePlayer.ApplyCollision(CheckCollision(chunkList[c].Collision, thePlayer.Collision, 0.925f, true));
                            }
                            else
                            {
                                thePlayer.DeadDino.CheckWorldCollision(chunkList[c].Collision);
                            }

                        }

                        for (int rt = 0; rt < rigidList.Count; ++rt)
                        {
                            if (chunkList[c].IsWithinRange(rigidList[rt].Position) && rigidList[rt].Active == true)
                            {
                                rigidList[rt].ApplyCollision(CheckCollision(rigidList[rt].Collision, chunkList[c].Collision, 0, false));
                            }
                        }

                        for (int e = 0; e < enemyList.Count; e++)
                        {
                            // AttackSwarm enemies, dead or inactive enemies and enemies with
                            // willCollide false pass through chunks.
                            if (chunkList[c].IsWithinRange(enemyList[e].position) && enemyList[e].activated == true && !enemyList[e].isDead && enemyList[e].theType != Enemy.EnemyType.AttackSwarm && enemyList[e].willCollide)
                            {
                                enemyList[e].ApplyCollision(CheckCollision(enemyList[e].Collision, chunkList[c].Collision, 0.925f, false));
                                splodePointsRotator++;
                            }
                        }
                    }
                    // Update player.
                    thePlayer.Update();

                    #region "Sun" Calculation
                    // The sun calculation takes every visible chunk and every rigid body, active
                    // or not, together with worldRef.
                    for (int c = 0; c < chunkList.Count; c++)
                    {
                        if (chunkList[c].IsVisible())
                        {
                            theSun.Calculate(chunkList[c].Collision, worldRef);
                        }
                    }

                    for (int i = 0; i < rigidList.Count; ++i)
                    {
                        theSun.Calculate(rigidList[i].Collision, worldRef);
                    }
                    #endregion
                    #endregion

                    #region Player Update and Collision Section
                    // Update controls and projectiles.
                    #region Projectiles

                    for (int i = 0; i < projectileList.Count; ++i)
                    {
                        // Each player projectile moves before its hit tests, so collisions use
                        // this frame's position.
                        projectileList[i].Update();
                        for (int e = 0; e < enemyList.Count; e++)
                        {
                            // Every living enemy the projectile overlaps is hit in the same frame.
                            // Only player projectiles with a non-zero RotationalVelocity are
                            // destroyed on a hit; the rest keep flying and can strike more
                            // enemies.
                            if (!enemyList[e].isDead && CheckCollision(projectileList[i].collision, enemyList[e].Collision, 0, false).Overlap != 0.0f)
                            {
                                if (projectileList[i].fromPlayer == true && projectileList[i].RotationalVelocity != 0.0f)
                                {
                                    projectileList[i].Destroy();
                                    removeList.Add(projectileList[i]);
                                }
                                // Any hit with power above 50 triggers achievement index 2.
                                if (projectileList[i].power > 50)
                                    achManager.achievements[2].Achieve();
                                // fMod scales damage by weakness and strength. A matching weakness
                                // doubles it, for example power 30 deals 60; a matching strength
                                // takes it to 0.8.
                                float fMod = 1.0f;
                                // The element comes from the player's current attack, not from the
                                // projectile. All four elements slow the enemy; acid also poisons
                                // and plays its cue, and ice also freezes.
                                if (thePlayer.currentAttack.type == ProjectileAttackType.AcidStream)
                                {
                                    enemyList[e].Poisoned = true;
                                    soundBank.PlayCue("acidLanding");
                                    if (enemyList[e].TheWeakness == Weakness.Acid)
                                    {
                                        fMod = 2.0f;
                                    }
                                    else if (enemyList[e].TheStrength == Strength.Acid)
                                    {
                                        fMod = 0.8f;
                                    }
                                    // Damage is cast to short after scaling, which drops the
                                    // fraction: power 33 against an acid-resistant enemy is 33 *
                                    // 0.8 = 26.4, so 26 health is taken.
                                    enemyList[e].Health -= (short)(projectileList[i].power * fMod);
                                    enemyList[e].Slowed = true;
                                }
                                else if (thePlayer.currentAttack.type == ProjectileAttackType.IceBreath)
                                {
                                    enemyList[e].Frozen = true;
                                    // The four listed enemy types keep their colour; every other
                                    // enemy hit by ice ends up tinted blue.
                                    if (!(enemyList[e] is ScourgeRobotron) && !(enemyList[e] is Parallox) && !(enemyList[e] is ParalloxRight) && !(enemyList[e] is ParalloxLeft))
                                    {
                                        enemyList[e].ectype.colour = new Color(255, 255, 255);
                                        enemyList[e].ectype.colour = new Color(0, 0, 255);
                                    }
                                    if (enemyList[e].TheWeakness == Weakness.Ice)
                                    {
                                        fMod = 2.0f;
                                    }
                                    else if (enemyList[e].TheStrength == Strength.Ice)
                                    {
                                        fMod = 0.8f;
                                    }
                                    enemyList[e].Health -= (short)(projectileList[i].power * fMod);
                                    enemyList[e].Slowed = true;
                                }
                                else if (thePlayer.currentAttack.type == ProjectileAttackType.FireBall)
                                {
                                    // As with ice, the listed types keep their colour; others hit
                                    // by fire end up tinted red.
                                    if (!(enemyList[e] is ScourgeRobotron) && !(enemyList[e] is Parallox) && !(enemyList[e] is ParalloxRight) && !(enemyList[e] is ParalloxLeft))
                                    {
                                        enemyList[e].ectype.colour = new Color(255, 255, 255);
                                        enemyList[e].ectype.colour = new Color(255, 0, 0);
                                    }
                                    if (enemyList[e].TheWeakness == Weakness.Fire)
                                    {
                                        fMod = 2.0f;
                                    }
                                    else if (enemyList[e].TheStrength == Strength.Fire)
                                    {
                                        fMod = 0.8f;
                                    }
                                    enemyList[e].Health -= (short)(projectileList[i].power * fMod);
                                    enemyList[e].Slowed = true;
                                }
                                else if (thePlayer.currentAttack.type == ProjectileAttackType.Lightning)
                                {
                                    // As with ice and fire, the listed types keep their colour;
                                    // others hit by lightning end up tinted yellow.
                                    if (!(enemyList[e] is ScourgeRobotron) && !(enemyList[e] is Parallox) && !(enemyList[e] is ParalloxRight) && !(enemyList[e] is ParalloxLeft))
                                    {
                                        enemyList[e].ectype.colour = new Color(255, 255, 255);
                                        enemyList[e].ectype.colour = new Color(255, 255, 0);
                                    }

                                    if (enemyList[e].TheWeakness == Weakness.Lightning)
                                    {
                                        fMod = 2.0f;
                                    }
                                    else if (enemyList[e].TheStrength == Strength.Lightning)
                                    {
                                        fMod = 0.8f;
                                    }
                                    enemyList[e].Health -= (short)(projectileList[i].power * fMod);
                                    enemyList[e].Slowed = true;
                                }
                                // An enemy at 0 health or below is killed and counted. killCount
                                // is the total the BetweenLevels screen counts up to.
                                if (enemyList[e].Health <= 0.0f)
                                {
                                    enemyList[e].Kill(ref destroyList);
                                    killCount++;
                                }
                            }
                        }
                        // A visible breakable touched by a player projectile always breaks and
                        // throws three gibs, but only a useWorldRef projectile is destroyed by it.
                        for (int j = 0; j < breakableList.Count; j++)
                        {
                            if (breakableList[j].IsVisible() && CheckCollision(projectileList[i].collision, breakableList[j].Collision, 0, false).Overlap != 0.0f)
                            {
                                if (projectileList[i].useWorldRef)
                                {
                                    projectileList[i].Destroy();
                                    removeList.Add(projectileList[i]);
                                }
                                for (int k = 0; k < 3; ++k)
                                    gibList.Add(new RockGib(projectileList[i].Position, new Vector2(random.Next() % 10 - 5, random.Next() % 10 - 10), this));
                                breakableList[j].Break();
                            }
                        }
                    }
                    #endregion

                    for (int i = 0; i < enemyProjectileList.Count; ++i)
                    {
                        // Tag 72 projectiles shed one rock gib per frame, offset by -20 to 19 in X
                        // and -10 to 9 in Y, thrown with the projectile's velocity plus one value
                        // from -5 to 4 added to both axes; the upper bound of Random.Next is
                        // exclusive.
                        enemyProjectileList[i].Update();
                        if (enemyProjectileList[i].tag == 72)
                        {
                            System.Random random = new System.Random();
                            int offsetX = random.Next(-20, 20);
                            int offsetY = random.Next(-10, 10);
                            Vector2 offset = new Vector2(offsetX, offsetY);
                            int rockSpeed = random.Next(-5, 5);
                            Vector2 rockSpeedVec = new Vector2(rockSpeed, rockSpeed);
                            gibList.Add(new RockGib(enemyProjectileList[i].Position + offset, enemyProjectileList[i].Velocity + rockSpeedVec, this));
                        }
                        // On contact with the player the projectile deals its power on every
                        // overlapping frame; tag 20 deals 0.25 per frame instead.
                        if (CheckCollision(enemyProjectileList[i].collision, thePlayer.Collision, 0, true).Overlap != 0.0f)
                        {
                            theParticleManager.fireballEFlame.AddParticles(enemyProjectileList[i].Position);
                            theParticleManager.fireballFlash.AddParticles(enemyProjectileList[i].Position);
                            theParticleManager.fireballGlow.AddParticles(enemyProjectileList[i].Position);
                            theParticleManager.fireballSmoke.AddParticles(enemyProjectileList[i].Position);
                            theParticleManager.fireballSpark.AddParticles(enemyProjectileList[i].Position);

                            if (enemyProjectileList[i].tag != 20)
                                thePlayer.Health -= enemyProjectileList[i].power;
                            else
                                thePlayer.Health -= 0.25f;

                            // The player turns red only when its colour is pure white at the
                            // moment of the hit.
                            if (thePlayer.theColour.G == 255 && thePlayer.theColour.R == 255 && thePlayer.theColour.B == 255)
                            {
                                thePlayer.theColour.R = 255;
                                thePlayer.theColour.G = 0;
                                thePlayer.theColour.B = 0;
                            }
                            if (enemyProjectileList[i].tag == 44)
                            {
                                soundBank.PlayCue("chemBomb");
                            }
                            else if (enemyProjectileList[i].tag == 10 || enemyProjectileList[i].tag == 69)
                            {
                                soundBank.PlayCue("rocketExplode");
                                enemyProjectileList[i].tag = 0;
                            }

                            // Only useWorldRef projectiles other than tag 20 are queued on hitting
                            // the player; the others stay in the list and can hit again next
                            // frame.
                            if (enemyProjectileList[i].useWorldRef == true && enemyProjectileList[i].tag != 20)
                            {
                                removeList.Add(enemyProjectileList[i]);
                            }
                        }
                    }
                    // Queued projectiles are taken out of whichever list holds them. An entry
                    // queued twice does no harm, since the second Remove finds nothing.
                    for (int i = 0; i < removeList.Count; ++i)
                    {
                        for (int j = 0; j < projectileList.Count; j++)
                        {
                            if (removeList[i] == projectileList[j])
                            {
                                projectileList.Remove(removeList[i]);
                            }
                        }
                        for (int j = 0; j < enemyProjectileList.Count; j++)
                        {
                            if (removeList[i] == enemyProjectileList[j])
                            {
                                enemyProjectileList.Remove(removeList[i]);
                            }
                        }
                    }
                    #endregion

                    #region Button and Gate Section

                    // Buttons update only on screen; gates always update but block the player only
                    // while on screen.
                    for (int i = 0; i < buttonList.Count; ++i)
                    {
                        if (buttonList[i].IsOnScreen())
                        {
                            buttonList[i].Update();
                        }
                    }
                    for (int i = 0; i < gateList.Count; ++i)
                    {
                        gateList[i].Update();
                        if(gateList[i].IsOnScreen())
                        {
                            thePlayer.ApplyCollision(CheckCollision(gateList[i].collision, thePlayer.Collision, 0.925f,true));
                        }
                    }

                    #endregion

                    #region Heat & Shadows
                    // In shade with heat not below 0, the living player cools by 15 and regains
                    // 0.001 health per frame up to MaxHealth. Otherwise, while fakeDino is still
                    // and heat is under 10000, heat rises by sunStrength minus
                    // HeatResistanceCounter, which lowers heat instead when resistance exceeds
                    // sunStrength.
                    if (!thePlayer.IsDead && thePlayer.IsShadowed() && thePlayer.Heat >= 0)
                    {
                        thePlayer.Heat -= 15.0f;
                        if (thePlayer.Health < thePlayer.MaxHealth)
                        {
                            thePlayer.Health += 0.001f;
                        }
                        else
                        {
                            thePlayer.Health = thePlayer.MaxHealth;
                        }
                    }
                    else
                    {
                        if (fakeDino.xSpeed == 0 && thePlayer.Heat < 10000.0f)
                        {
                            thePlayer.Heat += sunStrength - thePlayer.HeatResistanceCounter;

                        }

                    }
                    
                    // Heat never ends the frame below 0: heat 10 in shade becomes -5 and is then
                    // set to 0.
                    if (thePlayer.Heat < 0)
                        thePlayer.Heat = 0;
                    #endregion

                    #region Pausing the game

                    // L or Start counts only on the frame it goes down, compared with prevKey and
                    // prevPad stored at the end of the previous Update. A dead player is revived
                    // instead of pausing.
                    if ((keyState.IsKeyDown(Keys.L) && prevKey.IsKeyUp(Keys.L)) || (GamePad.GetState(controllerIndex).IsButtonDown(Buttons.Start) && prevPad.IsButtonUp(Buttons.Start)))
                    {
                        if (thePlayer.IsDead)
                            RevivePlayer();
                        else
                            newGameState = GameState.Pause;
                    }

                    // In demo mode, idle time longer than demoTimeout returns to the start screen.
                    // Any difference in keyboard or pad state from the previous frame resets the
                    // idle time to zero.
                    if (DemoMode == true)
                    {
                        timepassed += gameTime.ElapsedGameTime;
                        if (timepassed > demoTimeout)
                        {
                            newGameState = GameState.StartScreen;
                        }
                        if (Keyboard.GetState() != prevKey || GamePad.GetState(controllerIndex) != prevPad)
                        {
                            timepassed = new TimeSpan(0, 0, 0);
                        }
                    }
                    #endregion
                    #endregion

                    #region Gibs
                    for (int g = 0; g < gibList.Count; ++g)
                    {
                        // Each gib updates and may queue itself in gibdestroyList; the queued gibs
                        // are removed in the next loop.
                        gibList[g].Update(ref gibdestroyList);
                    }
                    for (int g = 0; g < gibList.Count(); ++g)
                    {
                        for (int d = 0; d < gibdestroyList.Count; ++d)
                        {
                            if (gibList[g] == gibdestroyList[d])
                            {
                                gibList.Remove(gibdestroyList[d]);
                                // Removing shifts later gibs down, so g is set to 0; after the
                                // loop's increment the scan continues from index 1.
                                g = 0;
                            }
                        }
                    }
                    // Enemies queued by Kill during this frame are removed only now, after every
                    // loop that indexes enemyList has finished.
                    for (int i = 0; i < destroyList.Count; ++i)
                    {
                        enemyList.Remove(destroyList[i]);
                    }

                    #endregion

                    // Update particles.
                    fakeDino.Update();
                    // Precipitation is optional and may be null.
                    if (thePrecipitation != null)
                    {
                        thePrecipitation.Update();
                    }
                    thePickupManager.Update();
                    theParticleManager.Update();
                    UpdateArcadePoints();
                    UpdateExperiencePoints();

                    // Update the interface (goal timer, experience bar, status image, etc.).
                    mainInterface.Update();

                    // The ground is rendered again each frame unless TURBO is set.
                    if (TURBO != true)
                        theGround.RenderGround();

                    // Draw shadows.
                    shadowManager.ApplyShadows();

                    // Instruction items update on every gameplay frame.
                    for (int i = 0; i < instructionList.Count; i++)
                    {
                        instructionList[i].Update();
                    }

                    #endregion
                    break;
                #endregion
                #region Menu Handling
                case GameState.StartScreen:
                    // timepassed is zeroed on every start-screen frame, so the demo idle timer
                    // starts fresh when gameplay begins.
                    timepassed = new TimeSpan(0, 0, 0);
                    // The start screen is built once per visit. The sky resets to arctic with
                    // horizon 1440, and the single button leads to MainMenu, or in demo mode
                    // straight into the level named TurboMigsLevel.
                    if (startScreen == null)
                    {
                        ResetMenus();
                        worldRef.Y = 0;
                        currentLevel = new XMLTypes.Level();
                        currentLevel.Horizon = 1440;
                        theSky.LoadSky("arctic");

                        

                        if (!DemoMode)
                        {
                            tempButtons.Add(new Button("PRESS START TO BEGIN", new Vector2(SCREEN_WIDTH / 2, 175 * SCALE_AMOUNT), selectmenuFont, Color.Black, GameState.MainMenu, true, this));
                        }
                        else
                        {
                            tempButtons.Add(new Button("PRESS START TO BEGIN", new Vector2(SCREEN_WIDTH / 2, 175 * SCALE_AMOUNT), selectmenuFont, Color.Black, "TurboMigsLevel", true, this));
                        }

                        // The logo is drawn once into a PreserveContents render target that the
                        // Menu keeps. The render target is then set back to null so later drawing
                        // goes to the back buffer.
                        menuTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
                        GraphicsDevice.SetRenderTarget(menuTarget);
                        GraphicsDevice.Clear(Color.Transparent);
                        SpriteBatch.Begin();
                        SpriteBatch.Draw(logo, new Vector2(WORLD_WIDTH / 2, (WORLD_HEIGHT / 2) - 30), new Rectangle(0, 0, logo.Width, logo.Height - 100), Color.White, 0, new Vector2(logo.Width, logo.Height - 100) / 2, 1, SpriteEffects.None, 0);
                        SpriteBatch.End();
                        GraphicsDevice.SetRenderTarget(null);
                        startScreen = new Menu(ref tempButtons, menuTarget, this);
                        startScreen.transitionTimer = 0;
                    }

                    #region pad check
                    // The first pad, checked from One to Four, holding Start or A becomes
                    // controllerIndex. Only pad One also opens the storage selector here; for the
                    // others, the check at the top of Update opens it after the state leaves the
                    // start screen, if no device is held.
                    if (GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.Start) ||
                    GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.A)
                    )
                    {
                        controllerIndex = PlayerIndex.One;
                        GameSaveRequested = true;
                        result = Guide.BeginShowStorageDeviceSelector(controllerIndex, null, null);
                    }
                    else if (GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.Start) ||
                    GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.A)
                    )
                    {
                        controllerIndex = PlayerIndex.Two;
                    }
                    else if (GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.Start) ||
                    GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.A)
                    )
                    {
                        controllerIndex = PlayerIndex.Three;
                    }
                    else if (GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.Start) ||
                    GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.A)
                    )
                    {
                        controllerIndex = PlayerIndex.Four;
                    }
                    #endregion

                    #region Slide Left
                    // The background drifts one unit left per frame. Past -WORLD_WIDTH / 6 *
                    // SCALE_AMOUNT it snaps back to 0 and a sky is picked from random.Next(4),
                    // which gives 0 to 3; 0 goes to the default branch, and sellOut forces 99,
                    // which always loads arctic.
                    worldRef.X -= 1;
                    if (worldRef.X < -WORLD_WIDTH / 6 * SCALE_AMOUNT)
                    {
                        worldRef.X = 0;
                        int theseed = random.Next(4);
                        if (sellOut == true) theseed = 99;
                        switch (theseed)
                        {
                            // If the picked sky is already loaded, worldRef.X is placed one unit
                            // inside the limit instead, so the next pick happens two frames later
                            // rather than after a full slide.
                            case 1:
                                if (theSky.skyName == "arctic")
                                    worldRef.X = -WORLD_WIDTH / 6 * SCALE_AMOUNT + 1;
                                else
                                    theSky.LoadSky("arctic");
                                break;
                            case 2:
                                if (theSky.skyName == "jungle")
                                    worldRef.X = -(WORLD_WIDTH / 6) * SCALE_AMOUNT + 1;
                                else
                                    theSky.LoadSky("jungle");
                                break;
                            case 3:
                                if (theSky.skyName == "desert")
                                    worldRef.X = -(WORLD_WIDTH / 6) * SCALE_AMOUNT + 1;
                                else
                                    theSky.LoadSky("desert");
                                break;
                            default:
                                if (theSky.skyName == "arctic" && sellOut == false)
                                    worldRef.X = -(WORLD_WIDTH / 6) * SCALE_AMOUNT + 1;
                                else
                                    theSky.LoadSky("arctic");
                                break;
                        }
                        // After each pick the back buffer is copied into buffer and drawn over
                        // white onto screenshotTarget.
                        GraphicsDevice.GetBackBufferData(shadowData); buffer.SetData(shadowData);
                        GraphicsDevice.SetRenderTarget(screenshotTarget);
                        GraphicsDevice.Clear(Color.White);
                        SpriteBatch.Begin();
                        SpriteBatch.Draw(buffer, Vector2.Zero, Color.White);
                        SpriteBatch.End();
                        GraphicsDevice.SetRenderTarget(null);
                    }
                    #endregion
                    startScreen.GetInput();
                    break;
                #region Main Menu
                case GameState.MainMenu:
                    //make sure somebody is signed in...
                    SignedInGamer gamer = Gamer.SignedInGamers[controllerIndex];
                    // With no gamer signed in on controllerIndex and no Guide shown, the sign-in
                    // panel is requested; any error from it is ignored and the request repeats on
                    // the next frame.
                    if (gamer == null && !Guide.IsVisible)
                    {
                        try
                        {
                            Guide.ShowSignIn(1, false);
                        }
                        catch (Exception)
                        {

                        }
                    }
                    // The editor flag and campaign progress are reset on every frame the main menu
                    // is shown.
                    inEditor = false;
                    campaignPosition = 0;
                    subProgression = 0;
                    // Built when null, which also happens after a device selection or a trial
                    // status change clears mainMenu.
                    if (mainMenu == null)
                    {
                        #region Menu Setup
                        ResetMenus();
                        menuYeti = new Yeti(new Vector2(WORLD_WIDTH / 2, WORLD_HEIGHT / 2), CurrentCycle.Stationary, random, this, Enemy.EnemyType.Yeti);

                        currentLevel = new XMLTypes.Level();
                        currentLevel.Horizon = 0;

                        if (trialMode == false)
                        {
                            tempButtons.Add(new Button("NEW GAME", new Vector2(SCREEN_WIDTH * 0.5f, 546 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.CheckOverwrite, false, this));
                            // LOAD GAME leads to LoadGame only if the Savegames folder, created
                            // when missing, holds files; otherwise it is grey and leads back to
                            // MainMenu. If opening storage throws, including when device is still
                            // null, the message is traced and LOAD GAME is left out.
                            try
                            {
                                using (StorageContainer container = device.OpenContainer("SplodeFramework"))
                                {
                                    if (!Directory.Exists(Path.Combine(container.Path, "Savegames")))
                                        Directory.CreateDirectory(Path.Combine(container.Path, "Savegames"));

                                    if (Directory.GetFiles(Path.Combine(container.Path, "Savegames")).Length > 0)
                                        tempButtons.Add(new Button("LOAD GAME", new Vector2(SCREEN_WIDTH * 0.5f, 600 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.LoadGame, false, this));
                                    else
                                        tempButtons.Add(new Button("LOAD GAME", new Vector2(SCREEN_WIDTH * 0.5f, 600 * SCALE_AMOUNT), selectmenuFont, Color.Gray, GameState.MainMenu, false, this));
                                }
                            }
                            catch (Exception e)
                            {
                                System.Diagnostics.Trace.WriteLine(e.Message);
                            }
                            tempButtons.Add(new Button("EDITOR", new Vector2(SCREEN_WIDTH * 0.5f, 654 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.EditSelect, false, this));

                            tempButtons.Add(new Button("OPTIONS", new Vector2(SCREEN_WIDTH * 0.5f, 708 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.Options, false, this));

                            tempButtons.Add(new Button("QUIT", new Vector2(SCREEN_WIDTH * 0.5f, 762 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.Exit, false, this));
                        }
                        else
                        {
                            tempButtons.Add(new Button("NEW GAME", new Vector2(SCREEN_WIDTH / 2, 571 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.CheckOverwrite, false, this));
                            tempButtons.Add(new Button("BUY NOW!", new Vector2(SCREEN_WIDTH / 2, 634 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.Marketplace, false, this));
                            tempButtons.Add(new Button("EDITOR", new Vector2(SCREEN_WIDTH / 2, 697 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.EditSelect, false, this));
                            tempButtons.Add(new Button("QUIT", new Vector2(SCREEN_WIDTH / 2, 760 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.Exit, false, this));
                        }

                        GraphicsDevice.GetBackBufferData(shadowData); buffer.SetData(shadowData);

                        menuTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
                        GraphicsDevice.SetRenderTarget(menuTarget);
                        GraphicsDevice.Clear(Color.Transparent);
                        SpriteBatch.Begin();
                        SpriteBatch.Draw(hLogo, new Vector2(SCREEN_WIDTH / 2, 260), null, Color.White, 0, new Vector2(hLogo.Width, hLogo.Height) / 2, 1, SpriteEffects.None, 0);
                        if (trialMode == false)
                        {
                            // The backing's Y scale differs by mode: at SCALE_AMOUNT 1 both give
                            // 1.38, while at 1.5 full mode gives 1.415 and trial mode 1.495.
                            SpriteBatch.Draw(backing, new Vector2(816 * SCALE_AMOUNT, 509 * SCALE_AMOUNT), null, Color.White, 0, new Vector2(backing.Width, backing.Height) / 2, new Vector2(0.9f, 1.31f + 0.07f * SCALE_AMOUNT), SpriteEffects.None, 1);
                        }
                        else
                        {
                            SpriteBatch.Draw(backing, new Vector2(816 * SCALE_AMOUNT, 509 * SCALE_AMOUNT), null, Color.White, 0, new Vector2(backing.Width, backing.Height) / 2, new Vector2(0.9f, 1.15f + 0.23f * SCALE_AMOUNT), SpriteEffects.None, 1);
                        }
                        SpriteBatch.End();
                        GraphicsDevice.SetRenderTarget(null);
                        mainMenu = new Menu(ref tempButtons, menuTarget, this);
                        mainMenu.transitionTimer = globalTransitionTime;
                        #endregion
                    }

                    #region Slide Left and Save BG
                    worldRef.X -= 1;
                    // Menus outside the start screen pick among arctic, jungle and generic, with
                    // jungle on two of the four values so it comes up half the time. The main menu
                    // holds the reset while a Guide screen is open.
                    if (worldRef.X < -WORLD_WIDTH / 6 * SCALE_AMOUNT && !Guide.IsVisible)
                    {
                        worldRef.X = 0;
                        
                        int theseed = random.Next(4);
                        switch (theseed)
                        {
                            case 0:
                                theSky.LoadSky("arctic");
                                break;
                            case 1:
                                theSky.LoadSky("jungle");
                                break;
                            case 2:
                                theSky.LoadSky("generic");
                                break;
                            case 3:
                                theSky.LoadSky("jungle");
                                break;
                        }

                        GraphicsDevice.GetBackBufferData(shadowData); buffer.SetData(shadowData);
                        GraphicsDevice.SetRenderTarget(screenshotTarget);
                        GraphicsDevice.Clear(Color.White);
                        SpriteBatch.Begin();
                        SpriteBatch.Draw(buffer, Vector2.Zero, Color.White);
                        SpriteBatch.End();
                        GraphicsDevice.SetRenderTarget(null);
                    }
                    #endregion
                    // menuYeti is placed at a fixed screen point minus worldRef on every frame,
                    // then updated with a zero offset.
                    menuYeti.activated = true;
                    menuYeti.position = new Vector2(390 * SCALE_AMOUNT, (565 + 5 * SCALE_AMOUNT)) - worldRef;
                    menuYeti.Update(Vector2.Zero);

                    mainMenu.GetInput();
                    break;
                #endregion
                #region Load Game
                case GameState.LoadGame:
                    // savegame starts default-constructed, so if reading fails before
                    // deserialization the stats copied below come from its defaults.
                    XMLTypes.SaveGame savegame = new XMLTypes.SaveGame();
                    try
                    {
                        //open up savegame.xml for reading

                        using (StorageContainer container = device.OpenContainer("SplodeFramework"))
                        {
                            using FileStream stream = System.IO.File.Open(container.Path + "/Savegames/savegame.xml", FileMode.Open, FileAccess.Read);

                            // Convert the XML data in the file to a class object.
                            XmlSerializer xmls = new XmlSerializer(typeof(XMLTypes.SaveGame));
                            savegame = (XMLTypes.SaveGame)xmls.Deserialize(stream);

                            // Close the file stream.
                            stream.Close();

                            container.Dispose();
                        }

                        // Load the player's current data, such as health, attack levels, etc., before
                        // the level starts, so the level starts with them and saves them.
                        if (thePlayer == null) thePlayer = new Player(new Vector2(640, 360), this);
                        // Player stats are copied from the save before StartLevel, so the level
                        // begins with them.
                        thePlayer.AcidDamageCounter = savegame.acidDamage;
                        thePlayer.CurrentExperience = savegame.currentXP;
                        thePlayer.FireDamageCounter = savegame.fireDamage;
                        thePlayer.HeatResistanceCounter = savegame.heatResistance;
                        thePlayer.IceDamageCounter = savegame.iceDamage;
                        thePlayer.LightningDamageCounter = savegame.lightningDamage;
                        thePlayer.MaxHealth = savegame.maxHealth;
                        thePlayer.CurrentLevel = savegame.playerLevel;
                        thePlayer.ExperienceBeforeLevelling = savegame.xpBeforeLeveling;

                        // Load the campaign level at the appropriate level position. (position noted in savegame.world and savegame.level)
                        levelLoader.StartLevel(mainCampaign.Items[savegame.World].value[savegame.Level], false);
                    }
                    catch (Exception)
                    {
                        // On any failure in the try, including one thrown after the stats were
                        // already set, the same copy and StartLevel run again with whatever
                        // savegame holds; an exception here is not caught.
                        if (thePlayer == null) thePlayer = new Player(new Vector2(640, 360), this);
                        thePlayer.AcidDamageCounter = savegame.acidDamage;
                        thePlayer.CurrentExperience = savegame.currentXP;
                        thePlayer.FireDamageCounter = savegame.fireDamage;
                        thePlayer.HeatResistanceCounter = savegame.heatResistance;
                        thePlayer.IceDamageCounter = savegame.iceDamage;
                        thePlayer.LightningDamageCounter = savegame.lightningDamage;
                        thePlayer.MaxHealth = savegame.maxHealth;
                        thePlayer.CurrentLevel = savegame.playerLevel;
                        thePlayer.ExperienceBeforeLevelling = savegame.xpBeforeLeveling;
                        levelLoader.StartLevel(mainCampaign.Items[savegame.World].value[savegame.Level], false);
                    }
                    // newGameState becomes Gameplay on both paths.
                    newGameState = GameState.Gameplay;




                    break;
                #endregion
                #region Map
                case GameState.Map:
                    // The Map state ends the program.
                    System.Diagnostics.Trace.WriteLine("-=-=-=-=- Ending Game -=-=-=-");
                    this.Exit();
                    break;
                #endregion
                #region Options
                case GameState.Options:
                    // Options buttons are built once. The first button's label is rewritten on
                    // every frame from useVibration, so it always shows the current setting.
                    if (optionsMenu == null)
                    {
                        #region Options Menu Setup
                        ResetMenus();
                        currentLevel = new XMLTypes.Level();
                        currentLevel.Horizon = 0;
                        tempButtons.Add(new Button("VIBRATION", new Vector2(WORLD_WIDTH / 2, 418 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.CheckOverwrite, true, this));
                        tempButtons.Add(new Button("SOUND", new Vector2(WORLD_WIDTH / 2, 472 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.EditSelect, true, this));
                        tempButtons.Add(new Button("BACK", new Vector2(WORLD_WIDTH / 2, 578 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.MainMenu, true, this));

                        GraphicsDevice.GetBackBufferData(shadowData); buffer.SetData(shadowData);

                        menuTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
                        GraphicsDevice.SetRenderTarget(menuTarget);
                        GraphicsDevice.Clear(Color.Transparent);
                        SpriteBatch.Begin();
                        SpriteBatch.Draw(hLogo, new Vector2(WORLD_WIDTH / 2, 260), null, Color.White, 0, new Vector2(hLogo.Width, hLogo.Height) / 2, 1, SpriteEffects.None, 0);
                        SpriteBatch.Draw(backing, new Vector2(WORLD_WIDTH / 2, 472 * SCALE_AMOUNT), null, Color.White, 0, new Vector2(backing.Width, backing.Height) / 2, new Vector2(GRAVITY, 1.15f + 0.23f * SCALE_AMOUNT), SpriteEffects.None, 1);
                        SpriteBatch.End();
                        GraphicsDevice.SetRenderTarget(null);
                        optionsMenu = new Menu(ref tempButtons, menuTarget, this);
                        optionsMenu.transitionTimer = globalTransitionTime;
                        #endregion
                    }

                    #region Slide Left and Save BG
                    worldRef.X -= 1;
                    if (worldRef.X < -WORLD_WIDTH / 6 * SCALE_AMOUNT)
                    {
                        worldRef.X = 0;
                        int theseed = random.Next(4);
                        switch (theseed)
                        {
                            case 0:
                                theSky.LoadSky("arctic");
                                break;
                            case 1:
                                theSky.LoadSky("jungle");
                                break;
                            case 2:
                                theSky.LoadSky("generic");
                                break;
                            case 3:
                                theSky.LoadSky("jungle");
                                break;
                        }

                        GraphicsDevice.GetBackBufferData(shadowData); buffer.SetData(shadowData);
                        GraphicsDevice.SetRenderTarget(screenshotTarget);
                        GraphicsDevice.Clear(Color.White);
                        SpriteBatch.Begin();
                        SpriteBatch.Draw(buffer, Vector2.Zero, Color.White);
                        SpriteBatch.End();
                        GraphicsDevice.SetRenderTarget(null);
                    }
                    #endregion
                    optionsMenu.GetInput();

                    // B pressed this frame returns to the main menu.
                    if (GamePad.GetState(controllerIndex).IsButtonDown(Buttons.B) && prevPad.IsButtonUp(Buttons.B))
                        newGameState = GameState.MainMenu;

                    if (useVibration == true)
                    {
                        optionsMenu.ButtonList[0].Text = "VIBRATION ON";
                    }
                    else
                    {
                        optionsMenu.ButtonList[0].Text = "VIBRATION OFF";
                    }
                    break;
                #endregion
                #region Pause Menu
                case GameState.Pause:

                    // The pause box is built once per pause. In the editor it offers resume, save,
                    // help, main menu and exit; during play it offers resume, reload, main menu
                    // and exit, with reload targeting currentLevel.Name.
                    if (mBox == null)
                    {
                        #region Overlay backgrounds and items
                        ResetMenus();

                        Rectangle pauseRect = new Rectangle(0, 0, 768, 705);

                        if (inEditor == true)
                        {
                            tempButtons.Add(new Button("RESUME", new Vector2((STAGE_WIDTH) / 2, 256 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.Editor, true, this));
                            tempButtons.Add(new Button("SAVE", new Vector2((STAGE_WIDTH) / 2, 312 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.SaveLevel, true, this));
                            tempButtons.Add(new Button("HELP", new Vector2((STAGE_WIDTH) / 2, 368 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.Help, true, this));
                            tempButtons.Add(new Button("MAIN MENU", new Vector2((STAGE_WIDTH) / 2, 424 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.MainMenu, true, this));
                            tempButtons.Add(new Button("EXIT", new Vector2((STAGE_WIDTH) / 2, 480 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.Exit, true, this));
                        }
                        else
                        {
                            tempButtons.Add(new Button("RESUME", new Vector2((STAGE_WIDTH) / 2, 268 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.Gameplay, true, this));
                            tempButtons.Add(new Button("RELOAD", new Vector2((STAGE_WIDTH) / 2, 336 * SCALE_AMOUNT), selectmenuFont, Color.White, currentLevel.Name, true, this));
                            tempButtons.Add(new Button("MAIN MENU", new Vector2((STAGE_WIDTH) / 2, 404 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.MainMenu, true, this));
                            tempButtons.Add(new Button("EXIT", new Vector2((STAGE_WIDTH) / 2, 472 * SCALE_AMOUNT), selectmenuFont, Color.White, GameState.Exit, true, this));
                        }

                        // The current frame is copied into buffer. If its top-left pixel equals
                        // clearColor, buffer is overwritten with a zero-filled array of
                        // STAGE_WIDTH * STAGE_HEIGHT values instead.
                        GraphicsDevice.GetBackBufferData(shadowData); buffer.SetData(shadowData);
                        
                        Color[] pixel = new Color[1];
                        buffer.GetData(0, new Rectangle(0,0,1,1), pixel, 0, 1);
                        if (pixel[0] == clearColor)
                        {
                            int[] texArr = new int[STAGE_WIDTH*STAGE_HEIGHT];
                            for (int i = 0; i < texArr.Length; i++)
                            {
                                texArr[i] = 0;
                            }
                            buffer.SetData(texArr);
                        }
                        

                        // If the 768 by 705 target cannot be created, the exception is swallowed
                        // and menuTarget keeps whatever it held before.
                        try
                        {
                        menuTarget = new RenderTarget2D(GraphicsDevice, pauseRect.Width, pauseRect.Height, true, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
                        }
                        catch
                        {}
                        GraphicsDevice.SetRenderTarget(menuTarget);
                        GraphicsDevice.Clear(Color.Transparent);
                        SpriteBatch.Begin();
                        SpriteBatch.Draw(splat, new Vector2(pauseRect.Width / 2, pauseRect.Height / 2), pauseRect, Color.White, 0, new Vector2(splat.Width / 2, splat.Height / 2), 1, SpriteEffects.None, 0);
                        SpriteBatch.End();
                        GraphicsDevice.SetRenderTarget(null);
                        #endregion
                        // The box is centred by halving the difference between the screen size and
                        // its own size on each axis.
                        mBox = new MessageBox(tempButtons, menuTarget, new Rectangle((SCREEN_WIDTH - pauseRect.Width) / 2, (SCREEN_HEIGHT - pauseRect.Height) / 2, pauseRect.Width, pauseRect.Height), this);
                        mBox.Selection = 0;
                        mBox.transitionTimer = TRANSITION_WAIT;
                    }
                    mBox.GetInput();
                    break;
                #endregion
                #region Level Load
                case GameState.LevelLoad:
                    // The level lists need a signed-in gamer on controllerIndex; until there is
                    // one, the sign-in panel is requested on every frame.
                    if (Gamer.SignedInGamers[controllerIndex] == null)
                    {
                        try
                        {
                            Guide.ShowSignIn(1, false);
                        }
                        catch (Exception)
                        {

                        }
                    }
                    else
                    {
                        // The title level list is built once and kept. Each path loses its first
                        // (int)(6 * SCALE_AMOUNT + 21) characters, 27 at scale 1 and 30 at 1.5,
                        // then its last four characters, and is upper-cased.
                        if (levelNames == null)
                        {
                            string sPath = System.IO.Path.Combine(StorageContainer.TitleLocation, "Content/Levels");
                            levelNames = new List<string>(Directory.GetFiles(sPath));
                            for (int i = 0; i < levelNames.Count; ++i)
                            {
                                levelNames[i] = levelNames[i].Remove(0, (int)(6 * SCALE_AMOUNT + 21));
                                levelNames[i] = levelNames[i].Remove(levelNames[i].Length - 4, 4 );
                                levelNames[i] = levelNames[i].ToUpper();
                            }
                        }

                        // Coming from EditSelect, the list shows user levels from storage; from
                        // any other state it shows the title levels.
                        if (prevGameState == GameState.EditSelect)
                        {
                            if (levelloadMenu == null)
                            {
                                //render level names for editor
                                int index = 1;
                                // This local list hides the levelNames field inside the block.
                                List<string> levelNames = new List<string>();
                                using (StorageContainer container = device.OpenContainer("SplodeFramework"))
                                {
                                    if (!Directory.Exists(Path.Combine(container.Path, "UserLevels")))
                                        Directory.CreateDirectory(Path.Combine(container.Path, "UserLevels"));

                                    levelNames = new List<string>(Directory.GetFiles(Path.Combine(container.Path, "UserLevels")));
                                    int lengthToRemove = Path.Combine(container.Path, "UserLevels").Length;
                                    for (int i = 0; i < levelNames.Count; ++i)
                                    {
                                        // Each file path loses the container path plus (int)(1 *
                                        // SCALE_AMOUNT) characters, which is one more at both 1
                                        // and 1.5 because the cast drops the half, and then its
                                        // last four characters.
                                        levelNames[i] = levelNames[i].Remove(0, (int)(lengthToRemove + 1 * SCALE_AMOUNT));
                                        levelNames[i] = levelNames[i].Remove(levelNames[i].Length - 4, 4 );
                                    }
                                    // Buttons sit at index * spaces * SCALE_AMOUNT, counting from
                                    // index 1: at scale 1.5 with spaces 70, the third level is at
                                    // 315.
                                    int spaces = 65;
                                    if (SCALE_AMOUNT == 1.5f)
                                    {
                                        spaces = 70;
                                    }
                                    // When the list was reached from PLAY, the spacing is 90 and
                                    // every button plays its user level; from LOAD every button
                                    // opens its level in the editor.
                                    if (prevSelection == 1) spaces = 90;
                                    foreach (string i in levelNames)
                                    {
                                        if (prevSelection == 1)
                                        {
                                            tempButtons.Add(new Button(i, new Vector2(WORLD_WIDTH / 2, index * spaces * SCALE_AMOUNT), menuFont, Color.Black, i, false, true, true, device, this));
                                        }
                                        else
                                        {
                                            tempButtons.Add(new Button(i, new Vector2(WORLD_WIDTH / 2, index * spaces * SCALE_AMOUNT), menuFont, Color.Black, i, true, true, true, device, this));
                                        }
                                        index++;
                                    }
                                    // prevSelection is used for this one build and then cleared.
                                    prevSelection = 0;
                                    // Back takes the slot after the last level, or 354 *
                                    // SCALE_AMOUNT when there are none, and returns to
                                    // prevGameState.
                                    if (index != 1)
                                    {
                                        tempButtons.Add(new Button("Back", new Vector2(WORLD_WIDTH / 2, index * spaces * SCALE_AMOUNT), menuFont, Color.Black, prevGameState, true, this));
                                    }
                                    else
                                    {
                                        tempButtons.Add(new Button("Back", new Vector2(WORLD_WIDTH / 2, 354 * SCALE_AMOUNT), menuFont, Color.Black, prevGameState, true, this));
                                    }
                                }
                                needsRefresh = false;
                                GraphicsDevice.GetBackBufferData(shadowData); buffer.SetData(shadowData);

                                menuTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
                                GraphicsDevice.SetRenderTarget(menuTarget);
                                GraphicsDevice.Clear(Color.White);
                                SpriteBatch.Begin();
                                SpriteBatch.Draw(editLevelSelect, Vector2.Zero, Color.White);
                                SpriteBatch.End();
                                GraphicsDevice.SetRenderTarget(null);
                                levelloadMenu = new Menu(ref tempButtons, menuTarget, this);
                                levelloadMenu.transitionTimer = globalTransitionTime;
                            }
                            levelloadMenu.GetInput();
                        }
                        else
                        {
                            // Title levels get one button each at 65 * SCALE_AMOUNT spacing, drawn
                            // over menuBack.
                            if (levelloadMenu == null)
                            {
                                ResetMenus();
                                //render non-editor level names
                                int index = 1;
                                foreach (string i in levelNames)
                                {
                                    tempButtons.Add(new Button(i, new Vector2(WORLD_WIDTH / 2, index * 65 * SCALE_AMOUNT), menuFont, selectCol, i, true, this));
                                    index++;
                                }
                                if (index != 1)
                                {
                                    tempButtons.Add(new Button("Back", new Vector2(WORLD_WIDTH / 2, index * 65 * SCALE_AMOUNT), menuFont, Color.White, prevGameState, true, this));
                                }
                                else
                                {
                                    tempButtons.Add(new Button("Back", new Vector2(WORLD_WIDTH / 2, 354 * SCALE_AMOUNT), menuFont, Color.White, prevGameState, true, this));
                                }
                                GraphicsDevice.GetBackBufferData(shadowData); buffer.SetData(shadowData);

                                menuTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
                                GraphicsDevice.SetRenderTarget(menuTarget);
                                GraphicsDevice.Clear(Color.White);
                                SpriteBatch.Begin();
                                SpriteBatch.Draw(menuBack, Vector2.Zero, Color.White);
                                SpriteBatch.End();
                                GraphicsDevice.SetRenderTarget(null);
                                levelloadMenu = new Menu(ref tempButtons, menuTarget, this);
                                levelloadMenu.transitionTimer = globalTransitionTime;
                            }
                            levelloadMenu.GetInput();
                        }
                    }
                    break;
                #endregion
                #region Exit
                case GameState.Exit:
                    // The quit confirmation is built once. YES ends the game, or opens the
                    // marketplace in trial mode, and NO returns to the state left.
                    if (mBox == null)
                    {
                        #region Overlay backgrounds and items
                        Rectangle pauseRect = new Rectangle(0, 0, 768, 705);

                        if (trialMode == false)
                        {
                            tempButtons.Add(new Button("YES", new Vector2(WORLD_WIDTH / 2, 400), menuFont, Color.White, GameState.End, true, this));
                        }
                        else
                        {
                            tempButtons.Add(new Button("YES", new Vector2(WORLD_WIDTH / 2, 400), menuFont, Color.White, GameState.Marketplace, true, this));
                        }
                        tempButtons.Add(new Button("NO", new Vector2(WORLD_WIDTH / 2, 465), menuFont, Color.White, prevGameState, true, this));
                        
                        GraphicsDevice.GetBackBufferData(shadowData); buffer.SetData(shadowData);

                        Color[] pixel = new Color[1];
                        buffer.GetData(0, new Rectangle(0, 0, 1, 1), pixel, 0, 1);
                        if (pixel[0] == clearColor)
                        {
                            int[] texArr = new int[STAGE_WIDTH * STAGE_HEIGHT];
                            for (int i = 0; i < texArr.Length; i++)
                            {
                                texArr[i] = 0;
                            }
                            buffer.SetData(texArr);
                        }


                        try
                        {
                            menuTarget = new RenderTarget2D(GraphicsDevice, pauseRect.Width, pauseRect.Height, true, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
                        }
                        catch
                        { }
                        GraphicsDevice.SetRenderTarget(menuTarget);
                        GraphicsDevice.Clear(Color.Transparent);
                        SpriteBatch.Begin();
                        SpriteBatch.Draw(splat, new Vector2(pauseRect.Width / 2, pauseRect.Height / 2), pauseRect, Color.White, 0, new Vector2(splat.Width / 2, splat.Height / 2), 1, SpriteEffects.None, 0);
                        SpriteBatch.DrawString(menuFont, "ARE YOU SURE YOU", new Vector2(384 * SCALE_AMOUNT, 277 * SCALE_AMOUNT), Color.White, 0, menuFont.MeasureString("ARE YOU SURE YOU") / 2.0f, TEXT_SCALE_AMOUNT, SpriteEffects.None, 0);
                        SpriteBatch.DrawString(menuFont, "WANT TO QUIT?", new Vector2(384 * SCALE_AMOUNT, 315 * SCALE_AMOUNT), Color.White, 0, menuFont.MeasureString("WANT TO QUIT?") / 2.0f, TEXT_SCALE_AMOUNT, SpriteEffects.None, 0);
                        SpriteBatch.End();
                        GraphicsDevice.SetRenderTarget(null);
                        #endregion
                        mBox = new MessageBox(tempButtons, menuTarget, new Rectangle((SCREEN_WIDTH - pauseRect.Width) / 2, (SCREEN_HEIGHT - pauseRect.Height) / 2, pauseRect.Width, pauseRect.Height), this);
                        mBox.transitionTimer = TRANSITION_WAIT;
                        // Selection 1 starts the cursor on NO.
                        mBox.Selection = 1;
                    }
                    mBox.GetInput();
                    break;
                #endregion
                #region Editor
                case GameState.Editor:


                    // Start or L pressed this frame pauses the editor.
                    if ((GamePad.GetState(controllerIndex).IsButtonDown(Buttons.Start) && prevPad.IsButtonUp(Buttons.Start)) || (keyState.IsKeyDown(Keys.L) && prevKey.IsKeyUp(Keys.L)))
                        newGameState = GameState.Pause;

                    inEditor = true;
                    if (toolBox == null)
                    {
                        // The tool box width is 8 * 128 + 64 * 5 + 20 * 4 + 9 = 1433. On first
                        // entry the mouse is centred and its window handle is cleared and then set
                        // to this window.
                        toolBox = new ToolBox(new Vector2(10, (WORLD_HEIGHT - 90.0f) / 2.25f), new Rectangle(0, 0, 8 * 128 + 64 * 5 + 20 * 4 + 9, 128), 8, this);
                        Mouse.SetPosition(SCREEN_WIDTH / 2, SCREEN_HEIGHT / 2);
                        Mouse.WindowHandle = IntPtr.Zero;
                        Mouse.WindowHandle = Window.Handle;
                    }
                    // editChanged reloads the level named by currentEdit and its art. An ArtSet
                    // name not in the list leaves artSet at its previous value, and ground and sky
                    // are then loaded by that enum's name.
                    if (editChanged)
                    {
                        levelLoader.LoadCustomLevel(currentEdit, true);
                        switch (currentLevel.ArtSet)
                        {
                            case "arctic":
                                artSet = ArtSet.arctic;
                                break;
                            case "desert":
                                artSet = ArtSet.desert;
                                break;
                            case "jungle":
                                artSet = ArtSet.jungle;
                                break;
                            case "lab":
                                artSet = ArtSet.lab;
                                break;
                            case "moon":
                                artSet = ArtSet.moon;
                                break;
                            case "mountain":
                                artSet = ArtSet.mountain;
                                break;
                            case "generic":
                                artSet = ArtSet.generic;
                                break;
                        }
                        theGround.LoadGround(artSet.ToString());
                        theSky.LoadSky(artSet.ToString());
                        theMenagerie.LoadTextures(currentLevel.Enemies);
                        editChanged = false;
                    }
                    // B pressed this frame saves the level.
                    if (GamePad.GetState(controllerIndex).IsButtonDown(Buttons.B) && prevPad.IsButtonUp(Buttons.B))
                    {
                        newGameState = GameState.SaveLevel;
                    }
                    toolBox.GetInput();
                    GamePadState padState = GamePad.GetState(controllerIndex);
                    // Any change to pad A or Y, or to the left or right mouse button, press or
                    // release, refreshes the ground layer when the selected tool edits layer 'g'.
                    // The excavator lists are cleared first so the stale dig data does not survive.
                    if (padState.Buttons.A != prevPad.Buttons.A || padState.Buttons.Y != prevPad.Buttons.Y ||
                        Mouse.GetState().LeftButton != prevMouse.LeftButton || Mouse.GetState().RightButton != prevMouse.RightButton)
                    {
                        if (toolBox.Panels[toolBox.Panel].tools[toolBox.Panels[toolBox.Panel].Selection].LayerUse == 'g')
                        {
                            excavatorList1.Clear();
                            excavatorList2.Clear();
                            levelLoader.EditRefresh('g');
                        }
                    }
                    
                    #region Edit Mode View Control

                    
                    // This converts the mouse position to the 64 * SCALE_AMOUNT tile grid that objects
                    // are placed on, rounding down and clamped at 0. For example, mouse X 100 with
                    // worldRef.X -60 at scale 1 gives 160 / 64 = 2.
                    mouseEdit.X = (int)Math.Max((0.0f), ((Mouse.GetState().X - worldRef.X)*1.0f) / (64.0f * SCALE_AMOUNT) - ((Mouse.GetState().X - worldRef.X)*1.0f) / (64.0f * SCALE_AMOUNT) % 1);
                    mouseEdit.Y = (int)Math.Max((0.0f), ((Mouse.GetState().Y - worldRef.Y)*1.0f) / (64.0f * SCALE_AMOUNT) - ((Mouse.GetState().Y - worldRef.Y)*1.0f) / (64.0f * SCALE_AMOUNT) % 1);
                    // mouseEdit is clamped to the last column and row, Dimensions minus 1, so for
                    // Dimensions.X 200 the largest X is 199.
                    if (mouseEdit.X >= currentLevel.Dimensions.X - 1)
                    {
                        mouseEdit.X = currentLevel.Dimensions.X - 1;
                    }
                    if (mouseEdit.Y >= currentLevel.Dimensions.Y - 1)
                    {
                        mouseEdit.Y = currentLevel.Dimensions.Y - 1;
                    }
                    // The view scrolls 10 units per frame, or 20 with Left Shift on the keyboard
                    // or pad X held. Scrolling toward an edge stops once the cursor tile from
                    // above sits on that edge.
                    float mult = 10.0f;

                    if (mouseEdit.X != currentLevel.Dimensions.X - 1)
                    {
                        if (keyState.IsKeyDown(Keys.D) || GamePad.GetState(controllerIndex).ThumbSticks.Left.X > 0)
                        {
                            worldRef.X -= mult;
                            if (Keyboard.GetState().IsKeyDown(Keys.D) && Keyboard.GetState().IsKeyDown(Keys.LeftShift) || GamePad.GetState(controllerIndex).IsButtonDown(Buttons.X))
                            {
                                worldRef.X -= mult;
                            }
                        }
                    }
                    if (mouseEdit.X != 0)
                    {
                        if (keyState.IsKeyDown(Keys.A) || GamePad.GetState(controllerIndex).ThumbSticks.Left.X < 0)
                        {
                            worldRef.X += mult;
                            if (Keyboard.GetState().IsKeyDown(Keys.A) && Keyboard.GetState().IsKeyDown(Keys.LeftShift) || GamePad.GetState(controllerIndex).IsButtonDown(Buttons.X))
                            {
                                worldRef.X += mult;
                            }
                        }
                    }
                    if (mouseEdit.Y != currentLevel.Dimensions.Y - 1)
                    {
                        // Vertical stick input needs more than 0.2 of deflection, while horizontal
                        // input reacts to any non-zero value.
                        if (keyState.IsKeyDown(Keys.S) || GamePad.GetState(controllerIndex).ThumbSticks.Left.Y < -0.2f)
                        {
                            worldRef.Y -= mult;
                            if (Keyboard.GetState().IsKeyDown(Keys.S) && Keyboard.GetState().IsKeyDown(Keys.LeftShift) || GamePad.GetState(controllerIndex).IsButtonDown(Buttons.X))
                            {
                                worldRef.Y -= mult;
                            }
                        }
                    }
                    if (mouseEdit.Y != 0)
                    {
                        if (keyState.IsKeyDown(Keys.W) || GamePad.GetState(controllerIndex).ThumbSticks.Left.Y > 0.2f)
                        {
                            worldRef.Y += mult;
                            if ((Keyboard.GetState().IsKeyDown(Keys.W) && Keyboard.GetState().IsKeyDown(Keys.LeftShift)) || GamePad.GetState(controllerIndex).IsButtonDown(Buttons.X))
                            {
                                worldRef.Y += mult;
                            }
                        }
                    }

                    // Each D-pad press steps the view by STAGE_HEIGHT / 60, on either axis.
                    if (GamePad.GetState(controllerIndex).IsButtonDown(Buttons.DPadDown) && prevPad.IsButtonUp(Buttons.DPadDown))
                    {
                        worldRef.Y -= STAGE_HEIGHT / 60;
                    }
                    if (GamePad.GetState(controllerIndex).IsButtonDown(Buttons.DPadUp) && prevPad.IsButtonUp(Buttons.DPadUp))
                    {
                        worldRef.Y += STAGE_HEIGHT / 60;
                    }
                    if (GamePad.GetState(controllerIndex).IsButtonDown(Buttons.DPadRight) && prevPad.IsButtonUp(Buttons.DPadRight))
                    {
                        worldRef.X -= STAGE_HEIGHT / 60;
                    }
                    if (GamePad.GetState(controllerIndex).IsButtonDown(Buttons.DPadLeft) && prevPad.IsButtonUp(Buttons.DPadLeft))
                    {
                        worldRef.X += STAGE_HEIGHT / 60;
                    }

                    #endregion
                    // Ragdolls keep updating while editing.
                    for (int i = 0; i < ragdollList.Count; ++i)
                    {
                        ragdollList[i].Update();
                    }
                    break;
                #endregion
                #region Edit Selection
                case GameState.EditSelect:
                    
                    // In trial mode the edit screen only shows an image and a BACK button.
                    if (trialMode)
                    {
                        if (editselectMenu == null)
                        {
                            ResetMenus();
                            tempButtons.Add(new Button("BACK", new Vector2(WORLD_WIDTH / 2, 640), menuFont, Color.Black, prevGameState, true, this));
                            menuTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
                            GraphicsDevice.SetRenderTarget(menuTarget);
                            GraphicsDevice.Clear(Color.Black);
                            SpriteBatch.Begin();
                            SpriteBatch.Draw(Content.Load<Texture2D>("editorSell"), Vector2.Zero, Color.White);
                            SpriteBatch.End();
                            GraphicsDevice.SetRenderTarget(null);
                            editselectMenu = new Menu(ref tempButtons, menuTarget, this);
                            editselectMenu.transitionTimer = globalTransitionTime;
                        }
                        editselectMenu.GetInput();
                    }
                    else
                    {
                        if (editselectMenu == null)
                        {
                            ResetMenus();
                            // PLAY and LOAD both lead to LevelLoad; the selection index at the
                            // transition, 0 for PLAY, tells them apart.
                            tempButtons.Add(new Button("PLAY", new Vector2(175 * SCALE_AMOUNT, 348 * SCALE_AMOUNT), selectmenuFont, Color.Black, GameState.LevelLoad, false, this));
                            tempButtons.Add(new Button("LOAD", new Vector2(175 * SCALE_AMOUNT, 428 * SCALE_AMOUNT), selectmenuFont, Color.Black, GameState.LevelLoad, false, this));
                            tempButtons.Add(new Button("CREATE NEW...", new Vector2(175 * SCALE_AMOUNT, 508 * SCALE_AMOUNT), selectmenuFont, Color.Black, GameState.CreateNew, false, this));
                            tempButtons.Add(new Button("BACK", new Vector2(175 * SCALE_AMOUNT, 588 * SCALE_AMOUNT), selectmenuFont, Color.Black, GameState.MainMenu, false, this));
                            menuTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
                            GraphicsDevice.SetRenderTarget(menuTarget);
                            GraphicsDevice.Clear(Color.White);
                            SpriteBatch.Begin();
                            SpriteBatch.Draw(editorMenu, Vector2.Zero, Color.White);
                            SpriteBatch.End();
                            GraphicsDevice.SetRenderTarget(null);
                            editselectMenu = new Menu(ref tempButtons, menuTarget, this);
                            editselectMenu.transitionTimer = globalTransitionTime;
                        }
                        editselectMenu.GetInput();
                        if (GamePad.GetState(controllerIndex).IsButtonDown(Buttons.B) && prevPad.IsButtonUp(Buttons.B))
                            newGameState = GameState.MainMenu;
                    }
                    break;
                #endregion
                #region Create New Level
                case GameState.CreateNew:
                    // B pressed this frame abandons creation and clears every step flag.
                    if (GamePad.GetState(controllerIndex).IsButtonDown(Buttons.B) && prevPad.IsButtonUp(Buttons.B))
                    {
                        newGameState = prevGameState;
                        nameinput = false;
                        artsetinput = false;
                        keydone = false;
                        KeyboardFinished = null;
                    }
                    // Creation runs in steps: with nameinput false a name is asked for, with
                    // nameinput true and artsetinput false an environment is asked for, and with
                    // both true the level is created. A prompt opens only while no Guide screen is
                    // showing.
                    if (!Guide.IsVisible)
                    {
                        if (!nameinput && !artsetinput)
                        {
                            KeyboardFinished = Guide.BeginShowKeyboardInput(controllerIndex, "Level Name", "Input the name of your new custom level.", "MyLevel01", null, null);
                            choice = ArtSet.arctic;
                            keydone = false;
                        }
                        if (nameinput && !artsetinput)
                        {
                            string[] prompts = { "Arctic", "Mountain", "Jungle" };
                            KeyboardFinished = Guide.BeginShowMessageBox("Environment", "Pick an environment for your level.", prompts, 0, MessageBoxIcon.None, null, null);
                            keydone = false;
                        }
                    }
                    if (KeyboardFinished != null)
                    {
                        // A finished name entry is read once; a null name means the entry was
                        // cancelled, and creation stops. keydone stays true until the environment
                        // box opens, so the environment branch cannot read the finished name
                        // request.
                        if (Guide.IsVisible && KeyboardFinished.IsCompleted && nameinput == false)
                        {
                            nameinput = true;
                            keydone = true;
                            levelname = Guide.EndShowKeyboardInput(KeyboardFinished);
                            if (levelname == null)
                            {
                                newGameState = prevGameState;
                                nameinput = false;
                                artsetinput = false;
                                keydone = false;
                                KeyboardFinished = null;
                            }
                        }
                        else if (Guide.IsVisible == true && keydone == false && KeyboardFinished.IsCompleted && nameinput == true && artsetinput == false)
                        {
                            artsetinput = true;
                            // The box returns the picked index, 0 to 2; a null or other result
                            // keeps arctic, which was set when the name was requested.
                            int? provider = null;
                            provider = Guide.EndShowMessageBox(KeyboardFinished);
                            switch (provider)
                            {
                                case 0:
                                    choice = ArtSet.arctic;
                                    break;
                                case 1:
                                    choice = ArtSet.mountain;
                                    break;
                                case 2:
                                    choice = ArtSet.jungle;
                                    break;
                            }
                        }
                        else if (!Guide.IsVisible && keydone == false && KeyboardFinished.IsCompleted && nameinput == true && artsetinput == true)
                        {
                            // Creation waits for a storage device. An empty name returns to the
                            // previous state; otherwise the level is created with 200, 200 and 50
                            // as its other arguments, editChanged makes the editor load it, and
                            // control goes to EditSelect.
                            if (device == null)
                            {
                                device = GetStorageDevice();
                            }
                            if (device != null)
                            {
                                if (levelname == "")
                                {
                                    newGameState = prevGameState;
                                    nameinput = false;
                                    artsetinput = false;
                                    keydone = false;
                                    KeyboardFinished = null;
                                }
                                else
                                {
                                    CreateLevel(levelname, 200, 200, choice, 50);
                                    editChanged = true;
                                    currentEdit = levelname;
                                    newGameState = GameState.EditSelect;
                                    nameinput = false;
                                    keydone = false;
                                    KeyboardFinished = null;
                                    artsetinput = false;
                                }
                            }
                        }
                    }
                    break;
                #endregion
                #region End
                case GameState.End:
                    // Exit waits until no Guide screen is showing.
                    if (!Guide.IsVisible)
                    {
                        this.Exit();
                    }
                    break;
                #endregion
                #region Slideshow
                case GameState.Slideshow:
                    Slideshow slide = currentSlideshow;
                    // Slideshow frames are handled by currentSlideshow.
                    slide.Update();
                    break;
                #endregion
                #region Between Levels
                case GameState.BetweenLevels:
                    // Built once on entry. The continue button goes to Next, or to EditSelect when
                    // worldID is 999; the blurred screenshot is drawn at 75 percent brightness,
                    // and the tallies restart from 0.
                    if (betweenLevelMenu == null)
                    {
                        soundBank.PlayCue("levelComplete");
                        ResetMenus();
                        menuTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
                        if (currentLevel.worldID != 999)
                            tempButtons.Add(new Button("Press      to Continue...", new Vector2(WORLD_WIDTH / 2, 550 + 50 * (SCALE_AMOUNT - 1)), selectmenuFont, Color.White, GameState.Next, true, this));
                        else
                            tempButtons.Add(new Button("Press      to Continue...", new Vector2(WORLD_WIDTH / 2, 550 + 50 * (SCALE_AMOUNT - 1)), selectmenuFont, Color.White, GameState.EditSelect, true, this));

                        GraphicsDevice.GetBackBufferData(shadowData); buffer.SetData(shadowData);

                        BlurScreenShot();

                        GraphicsDevice.SetRenderTarget(menuTarget);
                        GraphicsDevice.Clear(Color.White);
                        SpriteBatch.Begin();
                        SpriteBatch.Draw(screenShot, Vector2.Zero, new Color(0.75f, 0.75f, 0.75f, 1.0f));
                        SpriteBatch.End();
                        GraphicsDevice.SetRenderTarget(null);
                        betweenLevelMenu = new Menu(ref tempButtons, menuTarget, this);
                        betweenLevelMenu.transitionTimer = 0;
                        killDisplay = 0;
                        deathDisplay = 0;
                        tempCounter = 0;
                    }
                    else
                    {
                        // Tallies count up one step at a time: tempCounter gains 0.1 per frame and
                        // a step happens once it passes 1, about ten frames per count, each with a
                        // select cue. Kills count first and deaths after; a display above the real
                        // count snaps down to it.
                        if (killDisplay != killCount)
                        {
                            if (killDisplay > killCount)
                            {
                                killDisplay = killCount;
                            }
                            else
                            {
                                tempCounter += 0.1f;
                                if (tempCounter > 1)
                                {
                                    tempCounter = 0;
                                    killDisplay++;
                                    soundBank.PlayCue("select02");
                                }
                            }
                        }
                        else
                        {
                            if (deathDisplay != deathCount)
                            {
                                if (deathDisplay > deathCount)
                                {
                                    deathDisplay = deathCount;
                                    tempCounter = 0;
                                }
                                else
                                {
                                    tempCounter += 0.1f;
                                    if (tempCounter > 1)
                                    {
                                        tempCounter = 0;
                                        deathDisplay++;
                                        soundBank.PlayCue("select02");
                                    }
                                }
                            }
                        }
                    }
                    betweenLevelMenu.GetInput();
                    break;
                #endregion
                #region Check Overwrite
                case GameState.CheckOverwrite:
                    if (mBox == null)
                    {
                        // With no savegame.xml there is nothing to overwrite, so a hidden button
                        // to the first campaign level is activated at once. break leaves the
                        // switch, and the using block still disposes the container.
                        using (StorageContainer container = device.OpenContainer("SplodeFramework"))
                        {
                            if (!File.Exists(container.Path + "/Savegames/savegame.xml"))
                            {
                                Button newGameButton = new Button("", new Vector2(WORLD_WIDTH / 2, 376 * SCALE_AMOUNT), selectmenuFont, Color.White, mainCampaign.Items[0].value[0], true, this);
                                newGameButton.Activate();
                                break;
                            }
                        }

                        #region Overlay backgrounds and items
                        ResetMenus();

                        Rectangle pauseRect = new Rectangle(0, 0, 768, 705);

                        // CONTINUE starts the first campaign level, replacing the save; RETURN
                        // goes back to the previous state.
                        tempButtons.Add(new Button("CONTINUE", new Vector2(WORLD_WIDTH / 2, 426 * SCALE_AMOUNT), selectmenuFont, Color.White, mainCampaign.Items[0].value[0], true, this));
                        tempButtons.Add(new Button("RETURN", new Vector2(WORLD_WIDTH / 2, 494 * SCALE_AMOUNT), selectmenuFont, Color.White, prevGameState, true, this));

                        GraphicsDevice.GetBackBufferData(shadowData); buffer.SetData(shadowData);

                        try
                        {
                            menuTarget = new RenderTarget2D(GraphicsDevice, pauseRect.Width, pauseRect.Height, true, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
                        }
                        catch
                        { }
                        GraphicsDevice.SetRenderTarget(menuTarget);
                        GraphicsDevice.Clear(Color.Transparent);
                        SpriteBatch.Begin();
                        SpriteBatch.Draw(splat, new Vector2(pauseRect.Width / 2, pauseRect.Height / 2), pauseRect, Color.White, 0, new Vector2(splat.Width / 2, splat.Height / 2), 1, SpriteEffects.None, 0);
                        SpriteBatch.DrawString(menuFont, "Starting a new game", new Vector2(384 * SCALE_AMOUNT, 247 * SCALE_AMOUNT), Color.White, 0, menuFont.MeasureString("Starting a new game") / 2.0f, TEXT_SCALE_AMOUNT, SpriteEffects.None, 0);
                        SpriteBatch.DrawString(menuFont, "will overwrite your ", new Vector2(384 * SCALE_AMOUNT, 285 * SCALE_AMOUNT), Color.White, 0, menuFont.MeasureString("will overwrite your ") / 2.0f, TEXT_SCALE_AMOUNT, SpriteEffects.None, 0);
                        SpriteBatch.DrawString(menuFont, "previous savegame.", new Vector2(384 * SCALE_AMOUNT, 323 * SCALE_AMOUNT), Color.White, 0, menuFont.MeasureString("previous savegame.") / 2.0f, TEXT_SCALE_AMOUNT, SpriteEffects.None, 0);
                        SpriteBatch.End();
                        GraphicsDevice.SetRenderTarget(null);
                        #endregion
                        mBox = new MessageBox(tempButtons, menuTarget, new Rectangle((SCREEN_WIDTH - pauseRect.Width) / 2, (SCREEN_HEIGHT - pauseRect.Height) / 2, pauseRect.Width, pauseRect.Height), this);
                        mBox.Selection = 0;
                        mBox.transitionTimer = TRANSITION_WAIT;
                    }
                    mBox.GetInput();
                    break;
                #endregion
                #region Credits
                case GameState.Credits:
                    // Trial mode skips the credits.
                    if (Guide.IsTrialMode == true)
                    {
                        newGameState = GameState.MainMenu;
                    }
                    // The credits scroll up by 0.6 * SCALE_AMOUNT per frame from SCREEN_HEIGHT
                    // until worldRef.Y passes -(2 * WORLD_HEIGHT + WORLD_HEIGHT / 5) *
                    // SCALE_AMOUNT, then the start screen returns.
                    worldRef.Y -= 0.6f * SCALE_AMOUNT; 
                    if (worldRef.Y < -(2 * WORLD_HEIGHT + WORLD_HEIGHT / 5) * SCALE_AMOUNT) newGameState = GameState.StartScreen;
                    break;
                #endregion
                #region Next
                case GameState.Next:
                    // Moving to the next campaign step is handled by ProgressCampaign.
                    ProgressCampaign();
                    break;
                #endregion
                #region Marketplace
                case GameState.Marketplace:
                    ShowMarketplace(controllerIndex);
                    // After the marketplace call, a visit from the quit box ends the game; any
                    // other visit returns to the previous state.
                    if (prevGameState == GameState.Exit)
                    {
                        newGameState = GameState.End;
                    }
                    else
                    {
                        newGameState = prevGameState;
                    }
                    break;
                #endregion
                #region Help
                case GameState.Help:
                    // Help waits for an A press and then returns to the editor.
                    if (GamePad.GetState(controllerIndex).IsButtonDown(Buttons.A) && prevPad.IsButtonUp(Buttons.A))
                    {
                        newGameState = GameState.Editor;
                    }
                    break;
                #endregion
                #region SaveLevel
                case GameState.SaveLevel:

                    // The loading screen is presented first and stays on screen while the
                    // level saves on this thread.
                    loading = true;
                    DrawLoading();
                    
                    /// Save the level.
                    this.SaveCustomLevel();

                    /// All done.
                    loading = false;

                    /// Back to editing.
                    newGameState = GameState.Editor;

                    break;
                    #endregion
            }

            // Input is stored after the switch, so the next frame's edge checks compare against
            // this frame.
            prevPad = GamePad.GetState(controllerIndex);
            prevMouse = Mouse.GetState();
            prevKey = Keyboard.GetState();

            // Vibration is updated on every frame, whatever the state.
            UpdateVibration();
            
            base.Update(gameTime);
        }
        #endregion
    }
}
