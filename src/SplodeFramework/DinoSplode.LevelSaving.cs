/*
 * Turns the editor's live world into a fresh Level and writes it as XML to the user's storage
 * container. SaveCustomLevel keeps only the current name and dimensions and gives any list the new
 * Level leaves null an empty list. It then derives terrain bounds and row runs from the groundEdit
 * colour grid and converts each runtime object list (blocks, blockers, hazards, gates, ropes,
 * rigid bodies, enemies, checkpoints, breakables) into its Info record. Finally it writes
 * UserLevels/<currentEdit>.xml. device, currentEdit, groundEdit and the object lists must be set
 * before the call. The file also holds the store launcher and the shared random-number helpers.
 */
#region Using Statements
using System;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Bloom;
using XMLTypes;

#endregion

namespace SplodeFramework
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class DinoSplode : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The game fields groundOrigin1/2, groundEnd1/2 and excavatorList1/2 serve as scratch
        /// space here and keep the computed values after the call returns.
        /// </summary>
        public void SaveCustomLevel()
        {
            // Only name and dimensions carry over; music names and both IDs are fixed, and all
            // placed content is rebuilt from the runtime lists below.
            Vector2 dimensions = currentLevel.Dimensions;
            string tempName = currentLevel.Name;
            currentLevel = new Level();
            currentLevel.Name = tempName;
            currentLevel.Dimensions = dimensions;
            currentLevel.musicIntro = "ArcticIntro";
            currentLevel.musicLoop = "ArcticLoop";
            currentLevel.worldID = 999;
            currentLevel.levelID = 999;
            // Without these checks, the Clear and Add calls further down would throw
            // NullReferenceException on any list the new Level leaves null.
            if (currentLevel.excavatorList1 == null)
            {
                currentLevel.excavatorList1 = new List<Rectangle>();
            }
            if (currentLevel.excavatorList2 == null)
            {
                currentLevel.excavatorList2 = new List<Rectangle>();
            }
            if (currentLevel.Blocks == null)
            {
                currentLevel.Blocks = new List<BlockInfo>();
            }
            if (currentLevel.Bridges == null)
            {
                currentLevel.Bridges = new List<BridgeInfo>();
            }
            if (currentLevel.Cloths == null)
            {
                currentLevel.Cloths = new List<ClothInfo>();
            }
            if (currentLevel.Enemies == null)
            {
                currentLevel.Enemies = new List<EnemyInfo>();
            }
            if (currentLevel.Lights == null)
            {
                currentLevel.Lights = new List<LightInfo>();
            }
            if (currentLevel.Vines == null)
            {
                currentLevel.Vines = new List<VineInfo>();
            }
            if (currentLevel.Pickups == null)
            {
                currentLevel.Pickups = new List<PickupInfo>();
            }
            if (currentLevel.RigidBodies == null)
            {
                currentLevel.RigidBodies = new List<RigidBodyInfo>();
            }
            if (currentLevel.Checkpoints == null)
            {
                currentLevel.Checkpoints = new List<CheckpointInfo>();
            }
            if (currentLevel.CustomArtList == null)
            {
                currentLevel.CustomArtList = new List<CustomArtInfo>();
            }
            if (currentLevel.blockerList == null)
            {
                currentLevel.blockerList = new List<RigidBlockerInfo>();
            }
            if (currentLevel.buttongateList == null)
            {
                currentLevel.buttongateList = new List<ButtonGateInfo>();
            }
            if (currentLevel.breakableList == null)
            {
                currentLevel.breakableList = new List<BreakableInfo>();
            }
            if (currentLevel.DeathBlocks == null)
            {
                currentLevel.DeathBlocks = new List<Vector2>();
            }
            if (currentLevel.SandBlocks == null)
            {
                currentLevel.SandBlocks = new List<Vector2>();
            }
            if (currentLevel.WaterBlocks == null)
            {
                currentLevel.WaterBlocks = new List<Vector2>();
            }




            #region Update Level Terrain
            Color tempColor = new Color(255, 255, 255, 255);
            // Origins start at float.MaxValue and ends at zero, so the first matching tile sets
            // both through Min and Max. Gray tiles feed box 1, black tiles box 2, and each box is
            // measured in pixels at 64 per tile.
            groundOrigin1 = new Vector2(float.MaxValue, float.MaxValue);
            groundEnd1 = Vector2.Zero;
            groundOrigin2 = new Vector2(float.MaxValue, float.MaxValue);
            groundEnd2 = Vector2.Zero;
            Vector2 tilePosition = Vector2.Zero;

            for (int i = 0; i < groundEdit.GetLength(0); i++)
            {
                for (int j = 0; j < groundEdit.GetLength(1); j++)
                {
                    tilePosition = new Vector2(i, j);
                    tempColor = groundEdit[i, j];
                    // Alpha is forced to 255 so that a stored alpha value does not stop a match
                    // against the opaque named colours.
                    tempColor.A = 255;

                    #region Origin Bounding Box
                    if (tempColor == Color.Gray)
                    {
                        // Gray tiles at (2,3) and (5,4) give origin1 (128,192) and end1 (384,320);
                        // the end sits one tile past the last tile, so it is exclusive.
                        groundOrigin1.X = (float)Math.Min(groundOrigin1.X, tilePosition.X * 64f);
                        groundOrigin1.Y = (float)Math.Min(groundOrigin1.Y, tilePosition.Y * 64f);

                        groundEnd1.X = (float)Math.Max(groundEnd1.X, (tilePosition.X + 1f) * 64f);
                        groundEnd1.Y = (float)Math.Max(groundEnd1.Y, (tilePosition.Y + 1f) * 64f);
                    }
                    if (tempColor == Color.Black)
                    {
                        groundOrigin2.X = (float)Math.Min(groundOrigin2.X, tilePosition.X * 64f);
                        groundOrigin2.Y = (float)Math.Min(groundOrigin2.Y, tilePosition.Y * 64f);

                        groundEnd2.X = (float)Math.Max(groundEnd2.X, (tilePosition.X + 1f) * 64f);
                        groundEnd2.Y = (float)Math.Max(groundEnd2.Y, (tilePosition.Y + 1f) * 64f);
                    }
                    #endregion
                }
            }
            //on the off chance that nothing has been placed, just assign the origins to 0,0
            if (groundOrigin1.X == float.MaxValue && groundOrigin1.Y == float.MaxValue)
            {
                // The end stays zero, so the tile < end tests below fail for every tile and this
                // box matches nothing.
                groundOrigin1 = Vector2.Zero;
            }
            if (groundOrigin2.X == float.MaxValue && groundOrigin2.Y == float.MaxValue)
            {
                groundOrigin2 = Vector2.Zero;
            }


            tilePosition = Vector2.Zero;
            #region LevelTexture
            // This pass runs row by row (j outer, i inner), so each run grows along X. White tiles
            // never widen either box, so a white tile is used only if it falls inside the bounds
            // built from gray and black tiles.
            excavatorList1.Clear();
            excavatorList2.Clear();

            bool started = false;
            bool started2 = false;
            Rectangle current = new Rectangle();
            Rectangle current2 = new Rectangle();
            for (int j = 0; j < groundEdit.GetLength(1); j++)
            {
                for (int i = 0; i < groundEdit.GetLength(0); i++)
                {
                    tilePosition = new Vector2(i, j);
                    tempColor = groundEdit[i, j];
                    tempColor.A = 255;

                    #region LevelTexture
                    // The lower-bound test and the upper-bound test below are each met by either
                    // box on its own. Tiles outside the bounds skip the whole block, so they
                    // neither extend nor close a run.
                    if ((tilePosition.X >= ((groundOrigin1.X / 64f)) && tilePosition.Y >= ((groundOrigin1.Y / 64f))) || (tilePosition.X >= ((groundOrigin2.X / 64f)) && tilePosition.Y >= ((groundOrigin2.Y / 64f))))
                    {

                        if ((tilePosition.X < ((groundEnd1.X / 64f)) && tilePosition.Y < ((groundEnd1.Y / 64f))) || (tilePosition.X < ((groundEnd2.X / 64f)) && tilePosition.Y < ((groundEnd2.Y / 64f))))
                        {


                            if (tempColor == Color.Gray)
                            {
                                if (!started)
                                {
                                    // X and Y are in pixels, but Width counts tiles and Height
                                    // stays 1: three gray tiles from tile (2,5) become
                                    // (128,320,3,1).
                                    current = new Rectangle((int)tilePosition.X * 64, (int)tilePosition.Y * 64, 1, 1);
                                    started = true;
                                }
                                else if ((tilePosition.X * 64f == current.X + current.Width * 64) && (tilePosition.Y == (current.Y / 64)))
                                {
                                    // The run grows only when this tile sits directly right of its
                                    // last tile on the same row. For a run of (128,320,2,1), tile
                                    // x=4 gives 256 == 128 + 2*64.
                                    current.Width++;
                                }
                                else
                                {
                                    // Reached when a gray tile is not adjacent to the open run,
                                    // for example a run that ends a row followed by a gray tile at
                                    // the start of the next row.
                                    excavatorList1.Add(current);
                                    current = new Rectangle((int)tilePosition.X * 64, (int)tilePosition.Y * 64, 1, 1);
                                }
                            }
                            else if (started)
                            {
                                // A non-gray tile inside the bounds closes the open run.
                                excavatorList1.Add(current);
                                started = false;
                            }
                        }
                    }
                    if ((tilePosition.X >= ((groundOrigin1.X / 64f)) && tilePosition.Y >= ((groundOrigin1.Y / 64f))) || (tilePosition.X >= ((groundOrigin2.X / 64f)) && tilePosition.Y >= ((groundOrigin2.Y / 64f))))
                    {
                        if ((tilePosition.X < ((groundEnd1.X / 64f)) && tilePosition.Y < ((groundEnd1.Y / 64f))) || (tilePosition.X < ((groundEnd2.X / 64f)) && tilePosition.Y < ((groundEnd2.Y / 64f))))
                        {


                            // Same run logic for white tiles into list 2. Its state is separate,
                            // so a gray run and a white run can be open at the same time.
                            if (tempColor == Color.White)
                            {
                                if (!started2)
                                {
                                    current2 = new Rectangle((int)tilePosition.X * 64, (int)tilePosition.Y * 64, 1, 1);
                                    started2 = true;
                                }
                                else if ((tilePosition.X * 64f == current2.X + current2.Width * 64) && (tilePosition.Y == (current2.Y / 64)))
                                {
                                    current2.Width++;
                                }
                                else
                                {
                                    excavatorList2.Add(current2);
                                    current2 = new Rectangle((int)tilePosition.X * 64, (int)tilePosition.Y * 64, 1, 1);
                                }
                            }
                            else if (started2)
                            {
                                excavatorList2.Add(current2);
                                started2 = false;
                            }
                        }
                    }
                    #endregion
                }
            }
            // A run still open when the scan ends is kept too.
            if (started) excavatorList1.Add(current);
            if (started2) excavatorList2.Add(current2);
            #endregion
            #endregion
            // Bounds are stored in tile units: an end1 of (384,320) is saved as (6,5).
            currentLevel.groundEnd1 = groundEnd1 / 64f;
            currentLevel.groundEnd2 = groundEnd2 / 64f;
            currentLevel.groundOrigin1 = groundOrigin1 / 64f;
            currentLevel.groundOrigin2 = groundOrigin2 / 64f;
            currentLevel.excavatorList1.Clear();
            currentLevel.excavatorList2.Clear();
            // Rectangle is a struct, so the Level lists receive copies, and later changes to the
            // game lists do not affect the saved level.
            for (int i = 0; i < excavatorList1.Count; i++)
            {
                currentLevel.excavatorList1.Add(excavatorList1[i]);
            }
            for (int i = 0; i < excavatorList2.Count; i++)
            {
                currentLevel.excavatorList2.Add(excavatorList2[i]);
            }
            currentLevel.Blocks.Clear();
            currentLevel.blockerList.Clear();

            // Holds the largest block Y, truncated to int. It starts at 0, so with no blocks the
            // boundary lands at (0,0).
            int highestLevel = 0;
            for (int i = 0; i < blockList.Count; i++)
            {
                Block curBlock = blockList[i];
                highestLevel = Math.Max((int)curBlock.Collision.Y, highestLevel);
                // Each block takes the name of the first test it passes. A block that passes none
                // is not saved, but it still counts toward highestLevel.
                if (curBlock is Block64)
                {
                    currentLevel.Blocks.Add(new BlockInfo((int)curBlock.Collision.X, (int)curBlock.Collision.Y, "Block64"));
                }
                else if (curBlock is Block128)
                {
                    currentLevel.Blocks.Add(new BlockInfo((int)curBlock.Collision.X, (int)curBlock.Collision.Y, "Block128"));
                }
                else if (curBlock is Block192)
                {
                    currentLevel.Blocks.Add(new BlockInfo((int)curBlock.Collision.X, (int)curBlock.Collision.Y, "Block192"));
                }
                else if (curBlock is Block256)
                {
                    currentLevel.Blocks.Add(new BlockInfo((int)curBlock.Collision.X, (int)curBlock.Collision.Y, "Block256"));
                }
                else if (curBlock is BlockNE64)
                {
                    currentLevel.Blocks.Add(new BlockInfo((int)curBlock.Collision.X, (int)curBlock.Collision.Y, "BlockNE64"));
                }
                else if (curBlock is BlockNW64)
                {
                    currentLevel.Blocks.Add(new BlockInfo((int)curBlock.Collision.X, (int)curBlock.Collision.Y, "BlockNW64"));
                }
                else if (curBlock is BlockSE64)
                {
                    currentLevel.Blocks.Add(new BlockInfo((int)curBlock.Collision.X, (int)curBlock.Collision.Y, "BlockSE64"));
                }
                else if (curBlock is BlockSW64)
                {
                    currentLevel.Blocks.Add(new BlockInfo((int)curBlock.Collision.X, (int)curBlock.Collision.Y, "BlockSW64"));
                }
                else if (curBlock is BlockNE128)
                {
                    currentLevel.Blocks.Add(new BlockInfo((int)curBlock.Collision.X, (int)curBlock.Collision.Y, "BlockNE128"));
                }
                else if (curBlock is BlockNW128)
                {
                    currentLevel.Blocks.Add(new BlockInfo((int)curBlock.Collision.X, (int)curBlock.Collision.Y, "BlockNW128"));
                }
                else if (curBlock is BlockSE128)
                {
                    currentLevel.Blocks.Add(new BlockInfo((int)curBlock.Collision.X, (int)curBlock.Collision.Y, "BlockSE128"));
                }
                else if (curBlock is BlockSW128)
                {
                    currentLevel.Blocks.Add(new BlockInfo((int)curBlock.Collision.X, (int)curBlock.Collision.Y, "BlockSW128"));
                }
                else if (curBlock is BlockNE128tall)
                {
                    currentLevel.Blocks.Add(new BlockInfo((int)curBlock.Collision.X, (int)curBlock.Collision.Y, "BlockNE128tall"));
                }
                else if (curBlock is BlockNW128tall)
                {
                    currentLevel.Blocks.Add(new BlockInfo((int)curBlock.Collision.X, (int)curBlock.Collision.Y, "BlockNW128tall"));
                }
            }
            // A single extra "Boundary" entry is appended after all blocks, at x 0 and the highest
            // block Y.
            currentLevel.Blocks.Add(new BlockInfo(0, highestLevel, "Boundary"));
            for (int i = 0; i < blockerList.Count; i++)
            {
                RigidBlocker curBlock = blockerList[i];
                currentLevel.blockerList.Add(new RigidBlockerInfo((int)curBlock.Position.X, (int)curBlock.Position.Y, "RigidBlocker"));
            }



            // Only the first collision point of each death block is saved. DeathBlocks, sand,
            // water and the button-gate pairs are not cleared here, so they rely on the fresh
            // Level above.
            for (int i = 0; i < deathBlockList.Count; i++)
            {
                currentLevel.DeathBlocks.Add(deathBlockList[i].Collision[0]);
            }
            for (int i = 0; i < sandBlockList.Count; i++)
            {
                currentLevel.SandBlocks.Add(sandBlockList[i].Collision);
            }
            for (int i = 0; i < waterBlockList.Count; i++)
            {
                currentLevel.WaterBlocks.Add(waterBlockList[i].Collision);
            }
            // A button and its gate share the key they were made with. A gate whose button was
            // removed is not saved.
            for (int i = 0; i < gateList.Count; i++)
            {
                // The bool records whether the gate's Rotation is nonzero.
                if (buttonList.ContainsKey(gateList[i].ButtonID))
                    currentLevel.buttongateList.Add(new ButtonGateInfo(buttonList[gateList[i].ButtonID].Position, gateList[i].start, gateList[i].end, gateList[i].Rotation != 0));
            }

            // Cleared even though the Level is new. Pickups is cleared here and nothing in this
            // method adds to it.
            currentLevel.Bridges.Clear();
            currentLevel.Vines.Clear();
            currentLevel.RigidBodies.Clear();
            currentLevel.Pickups.Clear();
            currentLevel.Enemies.Clear();
            currentLevel.Checkpoints.Clear();
            currentLevel.breakableList.Clear();
            for (int i = 0; i < ragdollList.Count; i++)
            {
                Ragdoll curRag = ragdollList[i];
                // Vines are tested first and store only their first mass position; rope bridges
                // store their first and last mass. Ragdolls that are neither are not saved.
                if (curRag is Vine)
                {
                    currentLevel.Vines.Add(new VineInfo((int)curRag.massArray[0].Position.X, (int)curRag.massArray[0].Position.Y));
                }
                else if (curRag.IsRopeBridge)
                {
                    currentLevel.Bridges.Add(new BridgeInfo((int)curRag.massArray[0].Position.X, (int)curRag.massArray[0].Position.Y, (int)curRag.massArray.Last().Position.X, (int)curRag.massArray.Last().Position.Y));
                }
            }
            for (int i = 0; i < rigidList.Count; i++)
            {
                RigidBody curRigid = rigidList[i];
                // These are separate ifs rather than else-ifs, so an object that passes more than
                // one test is saved once for each match.
                if (curRigid is StoneBox)
                {
                    currentLevel.RigidBodies.Add(new RigidBodyInfo((int)curRigid.Position.X, (int)curRigid.Position.Y, "StoneBox"));
                }
                if (curRigid is TallStoneBox)
                {
                    currentLevel.RigidBodies.Add(new RigidBodyInfo((int)curRigid.Position.X, (int)curRigid.Position.Y, "TallStoneBox"));
                }
                if (curRigid is LongStoneBox)
                {
                    currentLevel.RigidBodies.Add(new RigidBodyInfo((int)curRigid.Position.X, (int)curRigid.Position.Y, "LongStoneBox"));
                }
            }
            for (int i = 0; i < enemyList.Count; i++)
            {
                Enemy curEnemy = enemyList[i];
                // The FieryCaveman exclusion stops a FieryCaveman that also counts as a Caveman
                // from being saved under the plain Caveman name, which leaves it for the
                // FieryCaveman test further down. Enemy positions are truncated to int.
                if (curEnemy is Caveman && !(curEnemy is FieryCaveman))
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "Caveman"));
                }
                else if (curEnemy is RangedCaveman)
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "RangedCaveman"));
                }
                else if (curEnemy is SkullTeam)
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "SkullTeam"));
                }
                else if (curEnemy is Yeti)
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "Yeti"));
                }
                else if (curEnemy is AttackSwarm)
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "AttackSwarm"));
                }
                else if (curEnemy is SlowSwarm)
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "SlowSwarm"));
                }
                else if (curEnemy is FieryCaveman)
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "FieryCaveman"));
                }
                else if (curEnemy is Mutant)
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "Mutant"));
                }
                else if (curEnemy is Leela)
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "Leela"));
                }
                else if (curEnemy is Babi)
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "Babi"));
                }
                else if (curEnemy is Parallox)
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "Parallox"));
                }
                else if (curEnemy is ParalloxRight)
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "ParalloxRight"));
                }
                else if (curEnemy is ParalloxLeft)
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "ParalloxLeft"));
                }
                else if (curEnemy is ScourgeRobotron)
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "ScourgeRobotron"));
                }
                else if (curEnemy is NukLuk)
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "NukLuk"));
                }
                else if (curEnemy is Sphinctor)
                {
                    currentLevel.Enemies.Add(new EnemyInfo((int)curEnemy.position.X, (int)curEnemy.position.Y, "Sphinctor"));
                }
            }


            for (int i = 0; i < checkpointList.Count; i++)
            {
                Checkpoint curCheckpoint = checkpointList[i];
                // Only Start, Midpoint and End are written; any other checkpoint type is skipped.
                switch (curCheckpoint.Type)
                {
                    case CheckpointType.Start:
                        {
                            currentLevel.Checkpoints.Add(new CheckpointInfo((int)curCheckpoint.Position.X, (int)curCheckpoint.Position.Y, "Start"));
                        }
                        break;

                    case CheckpointType.Midpoint:
                        {
                            currentLevel.Checkpoints.Add(new CheckpointInfo((int)curCheckpoint.Position.X, (int)curCheckpoint.Position.Y, "Midpoint"));
                        }
                        break;

                    case CheckpointType.End:
                        {
                            currentLevel.Checkpoints.Add(new CheckpointInfo((int)curCheckpoint.Position.X, (int)curCheckpoint.Position.Y, "End"));
                        }
                        break;
                }
            }

            for (int i = 0; i < breakableList.Count; i++)
            {
                Breakable curBreakable = breakableList[i];
                // Only Simple breakables are saved, and their Position is passed through without
                // truncation.
                switch (curBreakable.type)
                {
                    case BreakableType.Simple:
                        {
                            currentLevel.breakableList.Add(new BreakableInfo(curBreakable.Position, "Simple"));
                        }
                        break;
                }
            }
            #region Player Start
            //more loop overkill for the sake of keeping checkpoints dynamic for gamestate use,
            // and player start for level use
            for (int i = 0; i < checkpointList.Count; i++)
            {
                Checkpoint curCheckpoint = checkpointList[i];
                if (curCheckpoint.Type == CheckpointType.Start)
                {
                    // The first Start checkpoint in list order wins. With none, PlayerStart keeps
                    // whatever the new Level set.
                    currentLevel.PlayerStart = curCheckpoint.Position;
                    break;
                }
            }
            #endregion

            currentLevel.ArtSet = artSet.ToString();
            #region Save To Storage
            try
            {
                // The save path is container.Path + "/UserLevels/" + currentEdit + ".xml", and the
                // folder is created on first use.
                using (StorageContainer container = device.OpenContainer("SplodeFramework"))
                {
                    if (!Directory.Exists(container.Path + "/UserLevels/"))
                    {
                        Directory.CreateDirectory(container.Path + "/UserLevels/");
                    }

                    FileStream myFile;
                    if (File.Exists(container.Path + "/UserLevels/" + currentEdit + ".xml"))
                    {
                        // Truncate empties an existing file, so a shorter XML document leaves none
                        // of the old file's trailing bytes behind.
                        myFile = File.Open(container.Path + "/UserLevels/" + currentEdit + ".xml", FileMode.Truncate, FileAccess.Write);
                    }
                    else
                    {
                        myFile = File.Open(container.Path + "/UserLevels/" + currentEdit + ".xml", FileMode.OpenOrCreate, FileAccess.Write);
                    }

                    // XmlSerializer writes the Level's public fields and properties.
                    XmlSerializer serializer = new XmlSerializer(typeof(Level));

                    serializer.Serialize(myFile, currentLevel);

                    myFile.Close();
                }
            }
            catch (Exception e)
            {
                // Failures are only traced. The caller is not told, and currentLevel has already
                // been replaced by the rebuilt Level.
                Trace.WriteLine("FILE COULD NOT BE OPENED");
                Trace.WriteLine(e.Message);
            }
            #endregion
        }

        /// <summary>
        /// Shared by both RandomBetween overloads.
        /// </summary>
        public static Random random = new Random();

        /// <summary>
        /// Opens the store screen for a player. On failure it offers sign-in and returns to the
        /// previous game state. While another Guide dialog is open the store is not shown.
        /// </summary>
        public void ShowMarketplace(PlayerIndex player)
        {
            if (Guide.IsVisible) return;
            try { Guide.ShowMarketplace(player); }
            catch (Exception e)
            {
                // Sign-in is offered only when the failed call left no Guide screen open. A
                // failure of the sign-in call itself is ignored, and the state change back to
                // prevGameState still happens.
                if (!Guide.IsVisible)
                {
                    try { Guide.ShowSignIn(1, false); }
                    catch (Exception x) { }
                }
                newGameState = prevGameState;
            }
        }

        public static float RandomBetween(float min, float max)
        {
            // min is inclusive and max is exclusive, since NextDouble is below 1: (2,4) with a
            // draw of 0.25 gives 2.5.
            return min + (float)random.NextDouble() * (max - min);
        }

        public static int RandomBetween(int min, int max)
        {
            // Both ends are inclusive: (3,5) gives Next() % 3 in {0,1,2}, plus 3, for a result of
            // 3 to 5.
            return random.Next() % (max - min + 1) + min;
        }
    }
}
