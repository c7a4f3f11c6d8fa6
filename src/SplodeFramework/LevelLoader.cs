/*
 * Builds a level's live objects from an XML level description, for play or for the editor, and
 * writes all of them into fields of the shared DinoSplode instance. StartLevel drives a play
 * start: it clears the old level with ClearLevel, calls LoadLevel for title content or
 * LoadCustomLevel for user storage, and then uses the returned offset to set worldRef and reset
 * the player, ground, sky, sun and music. Both loaders deserialize into game.currentLevel, fill in
 * missing lists, create objects and merge terrain blocks into CollisionChunk polygons. EditRefresh
 * rebuilds one editor layer, and FromTexture copies a region of a texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;
using XMLTypes;

namespace SplodeFramework
{
    /// <summary>
    /// Keeps only the game reference and two scratch buffers. Every list, texture and flag it
    /// builds lives on game, so each call acts on whatever level game currently holds, and two
    /// loads in a row append into the same lists unless ClearLevel runs between them.
    /// </summary>
    public class LevelLoader
    {
        /// <summary>
        /// The single place all level state goes; the loader never holds level objects of its own,
        /// and reads settings such as trialMode, artSet and campaign progress back from this object
        /// while building.
        /// </summary>
        DinoSplode game;
        Dictionary<Vector2, int> matchList;
        /// <summary>
        /// Scratch pixel buffer for FromTexture, replaced with a new array of exactly width *
        /// height colours on every call.
        /// </summary>
        Color[] colorData;
        /// <summary>
        /// The texture most recently produced by FromTexture; each call replaces this reference
        /// with a newly created Texture2D and returns it.
        /// </summary>
        Texture2D derived;

        //Constructor
        public LevelLoader(DinoSplode game)
        {
            // The reference is stored once and never replaced, so every method of this loader
            // works on this one game instance.
            this.game = game;
            matchList = new Dictionary<Vector2, int>();
        }

        /// <summary>
        /// Starts the named level, or a slideshow when the name contains "slide". custom selects
        /// LoadCustomLevel over LoadLevel. The whole level is built synchronously inside this call,
        /// and on return the camera offset, terrain art, player, sun, music, timers and campaign
        /// position all describe the new level.
        /// </summary>
        public void StartLevel(String filename, bool custom)
        {
            // String.Contains is an ordinal, case-sensitive substring test, so any name with
            // "slide" anywhere in it takes this branch and is never loaded as a level; "Slide" in
            // capitals does not match.
            if (filename.Contains("slide"))
            {
                // Nothing from the current level is cleared or built on this branch; only the
                // requested game state and the slideshow object change.
                game.newGameState = GameState.Slideshow;
                // The slideshow's content comes from the campaign entry at the current
                // campaignPosition, not from filename, so campaignPosition must already point at
                // the slideshow's entry before this call; filename only picks the branch.
                game.currentSlideshow = new Slideshow(game.mainCampaign.Items[game.campaignPosition].value.ToArray(), "", game);
            }
            else
            {
                // The loading screen is presented before the level is built on this thread, and
                // stays on screen until the next frame is drawn.
                game.loading = true;
                game.DrawLoading();
                // Clearing comes first because both loaders append into the game's lists with Add;
                // without it the blocks, chunks, lights, pickups and ragdolls of the previous
                // level would stay alongside the new ones.
                ClearLevel();

                // The player object survives from level to level so its stats carry over; one is
                // created only when none exists yet. It must exist before LoadLevel runs, because
                // that loader reads its stats and health when writing the savegame.
                if (game.thePlayer == null)
                {
                    game.thePlayer = new Player(new Vector2(640, 360), game);
                }
                // The flag selects the file source: LoadLevel reads the title's Content/Levels
                // folder, LoadCustomLevel reads UserLevels in the player's storage container. Both
                // are called with forEdit false, so music is loaded, the intro banner is armed and
                // low gravity is decided.
                if (!custom)
                {
                    game.PlayerStart = LoadLevel(filename, false);
                }
                else
                {
                    game.PlayerStart = LoadCustomLevel(filename, false);
                }
                // Both loaders return PlayerStart minus (640, 360), and negating that gives the
                // world offset. Example: a PlayerStart of (2000, 1000) is returned as (1360, 640),
                // worldRef becomes (-1360, -640), and adding worldRef to (2000, 1000) gives (640,
                // 360), the point the player is constructed at.
                game.worldRef = new Vector2(-game.PlayerStart.X, -game.PlayerStart.Y);
                
                // Ground and sky are loaded only after the loader has run, because the loader is
                // what sets game.artSet from the level's ArtSet string; the enum's name is passed
                // as the key for both.
                game.theGround.LoadGround(game.artSet.ToString());
                game.theSky.LoadSky(game.artSet.ToString());
                // The reset uses the final worldRef, so it must follow the offset computation
                // above; the true argument is passed on every level start.
                game.thePlayer.Reset(game.worldRef, true);
                // A new sun is created on each level start and replaces the previous one; it is
                // built with its first flag false, unlike the level lights, which pass true.
                game.theSun = new Light(new Vector2(640, -10000), false, 0, new Color(255, 255, 255), game, game.lightEffect);

                // Music is started only here; the loaders load intro and loop but never play them,
                // so an editor load never starts playback.
                if (game.intro != null)
                {
                    MediaPlayer.Play(game.intro);
                }

                // The FakeDino object is recreated for every level start rather than reused from
                // the previous level.
                game.fakeDino = new FakeDino(game);

                // playingIntro together with a zeroed levelTime begins the level's intro phase and
                // its timer; a TimeSpan made with the parameterless constructor is zero.
                game.playingIntro = true;
                game.levelTime = new TimeSpan();

                // Coolant, and further down livesThisLevel, are set to fixed values of 5 on every
                // level start, whatever the player carried out of the previous level.
                game.thePlayer.CoolantCount = 5;

                // Camera locking is keyed by the Name read from the XML, not by filename, so
                // renaming the file alone does not change which lock applies.
                game.LockCamera(game.currentLevel.Name);

                // Searches every campaign entry whose key is 0 for a value equal to the level's
                // Name; campaignPosition becomes the entry's index and subProgression the index
                // inside it. Later matches overwrite earlier ones, so the last match wins, and
                // when nothing matches both keep their old values. Example: entry 2 holding {"A",
                // "B"} and a level named "B" gives campaignPosition 2 and subProgression 1.
                for (int i = 0; i < game.mainCampaign.Items.Count; i++)
                {
                    if (game.mainCampaign.Items[i].key == 0)
                    {
                        for (int j = 0; j < game.mainCampaign.Items[i].value.Count(); j++)
                        {
                            if (game.mainCampaign.Items[i].value[j] == game.currentLevel.Name)
                            {
                                game.campaignPosition = i;
                                game.subProgression = j;
                            }
                        }
                    }
                }

                game.livesThisLevel = 5;
                // loading is cleared only after every step above has completed, so it stays true
                // for the whole build, including the loader call.
                game.loading = false;
            }
        }

        /// <summary>
        /// Reads Content/Levels/&lt;filename&gt;.xml under the title's install folder into
        /// game.currentLevel and appends the level's objects to the game's lists, so the caller is
        /// expected to have cleared them; StartLevel does so through ClearLevel. forEdit true skips
        /// the intro banner, gravity choice, savegame and music, and instead sizes and paints the
        /// editor's ground grid. Returns PlayerStart shifted by (-640, -360).
        /// </summary>
        public Vector2 LoadLevel(String filename, bool forEdit)
        {
            // The intro banner timer and position are armed only for play; editing never shows the
            // banner.
            if (!forEdit)
            {
                game.levelIntroTimer = 200;
                game.levelIntroPosition = new Vector2(640, 50);
            }

            // filename is given without extension: ".xml" is appended and the path is rooted at
            // the title's install location. Example: "w1l1" opens <title
            // folder>/Content/Levels/w1l1.xml.
            String FilePath = Path.Combine(StorageContainer.TitleLocation, "Content/Levels/" + filename + ".xml");

            using FileStream SaveFile = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
            // A missing file makes the FileStream constructor throw and malformed XML makes
            // Deserialize throw; neither is caught here, so the exception reaches the caller
            // before any level object is created.
            XmlSerializer LevelDeserializer = new XmlSerializer(typeof(XMLTypes.Level));

            // currentLevel is replaced as soon as the file is read; everything below builds from
            // it, and StartLevel later uses its Name for camera locking and the campaign lookup.
            game.currentLevel = (XMLTypes.Level)LevelDeserializer.Deserialize(SaveFile);
            // The explicit Close releases the file before the long build below; the using
            // declaration would otherwise keep it open until the method returns, and disposing an
            // already closed stream is harmless.
            SaveFile.Close();

            if (!forEdit)
            {
                // Low gravity is chosen by exact, case-sensitive match of the level's Name against
                // four titles; every other name sets the flag false, so the value never carries
                // over from the previous level.
                if (game.currentLevel.Name == "Like Having Springs For Feet"
                    || game.currentLevel.Name == "Where On Earth Am I"
                    || game.currentLevel.Name == "Final Boss"
                    || game.currentLevel.Name == "Parallox")
                {
                    game.lowGrav = true;
                }
                else
                {
                    game.lowGrav = false;
                }


                // In trial mode the savegame is neither created nor updated, and health is not
                // refilled here.
                if (!game.trialMode)
                {
                    // Level 0 of world 1 counts as the start of a new game, so a fresh savegame is
                    // created instead of updating the existing one.
                    if (game.currentLevel.levelID == 0 && game.currentLevel.worldID == 1)
                    {
                        game.CreateNewSavegame();
                    }
                    else
                    {
                        // Health is refilled before the save so both the saved record and the
                        // level being started begin at full health.
                        game.thePlayer.Health = game.thePlayer.MaxHealth;

                        // Records the level being entered together with the player's experience,
                        // experience before levelling, max health, damage and resistance counters
                        // and character level, exactly as they stand when the level begins.
                        game.UpdateSaveGame(game.currentLevel.levelID, game.currentLevel.worldID, game.thePlayer.CurrentExperience, game.thePlayer.ExperienceBeforeLevelling, game.thePlayer.MaxHealth, game.thePlayer.FireDamageCounter, game.thePlayer.IceDamageCounter, game.thePlayer.AcidDamageCounter, game.thePlayer.LightningDamageCounter, game.thePlayer.HeatResistanceCounter, game.thePlayer.CurrentLevel);
                    }
                }
            }

            // Lists absent from the file can come back null after deserialization; each list the
            // build reads is replaced with an empty one, so every loop below can use Count without
            // a null check and the editor gets lists it can add to.
            if (game.currentLevel.excavatorList1 == null)
            {
                game.currentLevel.excavatorList1 = new List<Rectangle>();
            }
            if (game.currentLevel.excavatorList2 == null)
            {
                game.currentLevel.excavatorList2 = new List<Rectangle>();
            }

            if (game.currentLevel.Blocks == null)
            {
                game.currentLevel.Blocks = new List<BlockInfo>();
            }
            if (game.currentLevel.Bridges == null)
            {
                game.currentLevel.Bridges = new List<BridgeInfo>();
            }
            if (game.currentLevel.Cloths == null)
            {
                game.currentLevel.Cloths = new List<ClothInfo>();
            }
            if (game.currentLevel.Enemies == null)
            {
                game.currentLevel.Enemies = new List<EnemyInfo>();
            }
            if (game.currentLevel.Lights == null)
            {
                game.currentLevel.Lights = new List<LightInfo>();
            }
            if (game.currentLevel.Vines == null)
            {
                game.currentLevel.Vines = new List<VineInfo>();
            }
            if (game.currentLevel.Pickups == null)
            {
                game.currentLevel.Pickups = new List<PickupInfo>();
            }
            if (game.currentLevel.RigidBodies == null)
            {
                game.currentLevel.RigidBodies = new List<RigidBodyInfo>();
            }
            if (game.currentLevel.blockerList == null)
            {
                game.currentLevel.blockerList = new List<RigidBlockerInfo>();
            }
            if (game.currentLevel.Checkpoints == null)
            {
                game.currentLevel.Checkpoints = new List<CheckpointInfo>();
            }
            if (game.currentLevel.buttongateList == null)
            {
                game.currentLevel.buttongateList = new List<ButtonGateInfo>();
            }
            if (game.currentLevel.CustomArtList == null)
            {
                game.currentLevel.CustomArtList = new List<CustomArtInfo>();
            }
            if (game.currentLevel.breakableList == null)
            {
                game.currentLevel.breakableList = new List<BreakableInfo>();
            }
            if (game.currentLevel.SandBlocks == null)
            {
                game.currentLevel.SandBlocks = new List<Vector2>();
            }
            if (game.currentLevel.WaterBlocks == null)
            {
                game.currentLevel.WaterBlocks = new List<Vector2>();
            }
            if (game.currentLevel.DeathBlocks == null)
            {
                game.currentLevel.DeathBlocks = new List<Vector2>();
            }
            // Playing loads the two songs named in the level; editing instead allocates the paint
            // grid. The two paths are exclusive, so an edit load leaves intro and loop as they
            // were.
            if (!forEdit)
            {
                // Song names come straight from the XML with a Music/ prefix; an asset that does
                // not exist makes Content.Load throw, which aborts the rest of the build.
                game.intro = game.Content.Load<Song>("Music/" + game.currentLevel.musicIntro);
                game.loop = game.Content.Load<Song>("Music/" + game.currentLevel.musicLoop);
            }
            else
            {
                // One Color per 64-pixel tile, sized from Dimensions truncated to int. Example:
                // Dimensions (100, 20) gives a 100 by 20 grid. Every ground region and excavation
                // painted later must fit inside it or the array index throws.
                game.groundEdit = new Color[(int)game.currentLevel.Dimensions.X, (int)game.currentLevel.Dimensions.Y];
            }

            // start stays zero until PlayerStart is read from the file further down.
            Vector2 start = Vector2.Zero;

            // Unknown or missing ArtSet strings match no case and keep generic; matching is exact
            // and case-sensitive, so "Arctic" with a capital also becomes generic.
            ArtSet level = ArtSet.generic;
            switch (game.currentLevel.ArtSet)
            {
                case "arctic":
                    level = ArtSet.arctic;
                    break;
                case "desert":
                    level = ArtSet.desert;
                    break;
                case "jungle":
                    level = ArtSet.jungle;
                    break;
                case "lab":
                    level = ArtSet.lab;
                    break;
                case "moon":
                    level = ArtSet.moon;
                    break;
                case "mountain":
                    level = ArtSet.mountain;
                    break;
                case "generic":
                    level = ArtSet.generic;
                    break;
            }
            // Art textures, enemy textures and precipitation are rebuilt only when the art set
            // changes; a level sharing the previous level's art set keeps what was already loaded,
            // including the precipitation built with the earlier level's density.
            if (level != game.artSet)
            {
                game.artSet = level;
                // Enemy textures are loaded from this level's enemy list, which is why the null
                // lists must be replaced with empty ones before this point.
                game.theMenagerie.LoadTextures(game.currentLevel.Enemies);
                game.thePrecipitation = new Precipitation(game, level, game.currentLevel.PrecipitationDensity);

                // Every texture path has the form Environment/<set>/<set>_<suffix> using the
                // enum's name, e.g. arctic loads Environment/arctic/arctic_block64; the art set's
                // folder must contain every suffix requested below or Content.Load throws.
                game.sand64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_lava64");
                game.water64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_water64");
                game.block64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_block64");
                game.block64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_block64");
                game.block128 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_block128");
                game.block192 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_block192");
                game.block256 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_block256");
                game.NEslope64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_NEslope64");
                game.NWslope64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_NWslope64");
                game.SEslope64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_SEslope64");
                game.SWslope64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_SWslope64");
                game.NEslope128 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_NEslope128");
                game.NWslope128 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_NWslope128");
                game.SEslope128 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_SEslope128");
                game.SWslope128 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_SWslope128");
                game.NEslope128tall = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_NEslope128tall");
                game.NWslope128tall = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_NWslope128tall");

                game.stoneBox = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_stoneBox");
                game.longstoneBox = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_longstoneBox");
                game.tallstoneBox = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_tallstoneBox");

                game.bridgeSection = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_section");
            }

            // The file stores ground region bounds in 64-pixel tiles and the game keeps them in
            // pixels. Example: a groundOrigin1 of (2, 10) becomes (128, 640) and a groundEnd1 of
            // (5, 12) becomes (320, 768).
            game.groundOrigin1 = game.currentLevel.groundOrigin1 * 64;
            game.groundEnd1 = game.currentLevel.groundEnd1 * 64;

            game.groundOrigin2 = game.currentLevel.groundOrigin2 * 64;
            game.groundEnd2 = game.currentLevel.groundEnd2 * 64;
            
            // Excavation rectangles are copied unchanged: X and Y are already pixels while Width
            // counts tiles, the layout EditRefresh produces when it scans the paint grid.
            for (int i = 0; i < game.currentLevel.excavatorList1.Count; i++)
            {
                game.excavatorList1.Add(game.currentLevel.excavatorList1[i]);
            }
            for (int i = 0; i < game.currentLevel.excavatorList2.Count; i++)
            {
                game.excavatorList2.Add(game.currentLevel.excavatorList2[i]);
            }

            // Each BlockInfo becomes a block object chosen by its Type string. Grass builds a
            // plain Block64 and Boundary builds a BottomBounds; any other string is skipped
            // silently. blockList keeps the file's order, and that order drives the chunk merging
            // below.
            for (int i = 0; i < game.currentLevel.Blocks.Count; i++)
            {

                switch (game.currentLevel.Blocks[i].Type)
                {
                    case "Block64":
                        game.blockList.Add(new Block64(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "Block128":
                        game.blockList.Add(new Block128(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "Block192":
                        game.blockList.Add(new Block192(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "Block256":
                        game.blockList.Add(new Block256(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockNE64":
                        game.blockList.Add(new BlockNE64(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockNE128":
                        game.blockList.Add(new BlockNE128(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockNE128tall":
                        game.blockList.Add(new BlockNE128tall(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockNW64":
                        game.blockList.Add(new BlockNW64(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockNW128":
                        game.blockList.Add(new BlockNW128(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockNW128tall":
                        game.blockList.Add(new BlockNW128tall(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockSE64":
                        game.blockList.Add(new BlockSE64(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockSE128":
                        game.blockList.Add(new BlockSE128(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockSW64":
                        game.blockList.Add(new BlockSW64(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockSW128":
                        game.blockList.Add(new BlockSW128(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "Grass":
                        game.blockList.Add(new Block64(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "Boundary":
                        game.blockList.Add(new BottomBounds(game, game.currentLevel.Blocks[i].Position));
                        break;
                }
            }


            // Death, sand and water blocks are stored as bare positions, without a type string,
            // and each list becomes its own kind of block object in its own game list.
            for (int i = 0; i < game.currentLevel.DeathBlocks.Count; i++)
            {
                game.deathBlockList.Add(new DeathBlock(game, new Vector2(game.currentLevel.DeathBlocks[i].X, game.currentLevel.DeathBlocks[i].Y)));
            }
            for (int i = 0; i < game.currentLevel.SandBlocks.Count; i++)
            {
                // Sand and water blocks pass false as their last argument, the same value
                // EditRefresh uses when it rebuilds them.
                game.sandBlockList.Add(new SandBlock(game, new Vector2(game.currentLevel.SandBlocks[i].X, game.currentLevel.SandBlocks[i].Y), false));
            }
            for (int i = 0; i < game.currentLevel.WaterBlocks.Count; i++)
            {
                game.waterBlockList.Add(new WaterBlock(game, new Vector2(game.currentLevel.WaterBlocks[i].X, game.currentLevel.WaterBlocks[i].Y), false));
            }
            // Blockers come from their own list and go into blockerList, never blockList, so they
            // take no part in the chunk merging below.
            for (int i = 0; i < game.currentLevel.blockerList.Count; i++)
            {
                game.blockerList.Add(new RigidBlocker(game, game.currentLevel.blockerList[i].Position));
            }

            #region Horizontal Collision Chunk generation

            // Merges terrain blocks into fewer CollisionChunk polygons. It walks blockList in
            // order and keeps one run in vertices as top-left, top-right, bottom-right,
            // bottom-left. A rectangular block that starts exactly at the run's top-right corner
            // on the same top line widens the run; any other block closes it into a chunk and may
            // start a new one. Slopes either close a run with a slanted right end or start one
            // with a slanted left end. Only consecutive list entries can merge, so touching blocks
            // must be listed left to right along a row.
            Vector2[] vertices = new Vector2[4];
            // open is true while vertices holds a run that has not yet been emitted; no run exists
            // before the first block.
            bool open = false;
            // The index loop visits blocks in file order; nothing is sorted, so merging depends
            // entirely on how the level file lists them.
            for (int i = 0; i < game.blockList.Count; i++)
            {
                // Collision is used as the block's top-left corner: every shape below is built by
                // adding offsets to it, with Y growing downward. All shapes are 64 pixels tall
                // except the two tall slopes, which are 128.
                Block block = game.blockList[i];
                // The type tests run in order and each block is handled by the first one it
                // matches; a block matching none of them leaves vertices and open exactly as they
                // were.
                if (block is Block64)
                {
                    // With no run open, the block's own 64 by 64 square starts a new run.
                    if (!open)
                    {
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(64, 0);
                        vertices[2] = block.Collision + new Vector2(64, 64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;
                    }
                    else if (open == true)
                    {
                        // Adjacency test: the block's top-left must equal the run's top-right,
                        // meaning the same top Y and an X equal to vertices[1].X. Example: a run
                        // from (0,0) to (128,0) followed by a Block64 at (128,0) widens to
                        // vertices[1] (192,0) and vertices[2] (192,64); a block at (128,64) or at
                        // (200,0) does not join.
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            // Only the two right-hand points move, so a slanted left end left by a
                            // starting slope is kept while the flat top and bottom grow together.
                            vertices[1].X += 64;
                            vertices[2].X += 64;
                        }
                        else
                        {
                            // The run is closed into a chunk before the current block restarts it.
                            // A vertical left edge, where vertices[0].X equals vertices[3].X,
                            // marks a plain rectangle, and it is emitted with all four points.
                            if (vertices[0].X == vertices[3].X)
                            {
                                // Example: three Block64s at (0,0), (64,0) and (128,0) followed by
                                // one at (0,64) close the quad (0,0), (192,0), (192,64), (0,64)
                                // here.
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                // A fresh array is assigned instead of clearing the old one, so
                                // the array just handed to CollisionChunk is not written again
                                // when the run restarts below.
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if ((vertices[0] == vertices[1]) || (vertices[3] == vertices[2]))
                            {
                                // A run whose two top points, or whose two bottom points, coincide
                                // was started by a slope with nothing merged after it; it is
                                // emitted as a three-point triangle by dropping the repeated
                                // point.
                                Vector2[] tri = new Vector2[3];
                                // Repeated top point, the form a NW slope starts a run with: keep
                                // the apex and both bottom corners. Example: a lone NW64 at (0,0)
                                // gives (64,0), (64,64), (0,64).
                                if (vertices[0] == vertices[1])
                                {
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[2];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                                else if (vertices[3] == vertices[2])
                                {
                                    // Repeated bottom point, the form a SW slope starts a run
                                    // with: keep both top corners and the shared bottom corner.
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[1];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                            }
                            else
                            {
                                // Remaining runs have a slanted left end and a flat top, such as a
                                // NW slope widened by rectangles, and are emitted with all four
                                // points.
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }

                            // The current block restarts the run while open stays true, so the
                            // blocks after it can widen it in turn.
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(64, 0);
                            vertices[2] = block.Collision + new Vector2(64, 64);
                            vertices[3] = block.Collision + new Vector2(0, 64);

                        }
                    }
                }
                else if (block is Block128)
                {
                    // Block128 follows the same run logic as Block64, only 128 pixels wide: it
                    // starts a run of that width or widens an adjacent run by 128.
                    if (!open)
                    {
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(128, 0);
                        vertices[2] = block.Collision + new Vector2(128, 64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;
                    }
                    else if (open == true)
                    {
                        // Example: a run whose top-right is (64,0) followed by a Block128 at
                        // (64,0) widens to vertices[1] (192,0) and vertices[2] (192,64).
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            vertices[1].X += 128;
                            vertices[2].X += 128;
                        }
                        else
                        {
                            // Closing uses the same three cases as for Block64: a rectangle as a
                            // quad, a collapsed run as a triangle, any other run as four points.
                            if (vertices[0].X == vertices[3].X)
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if ((vertices[0] == vertices[1]) || (vertices[3] == vertices[2]))
                            {
                                Vector2[] tri = new Vector2[3];
                                if (vertices[0] == vertices[1])
                                {
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[2];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                                else if (vertices[3] == vertices[2])
                                {
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[1];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                            }
                            else
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }

                            // The restarted run covers the full 128 pixels from this block's
                            // corner.
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(128, 0);
                            vertices[2] = block.Collision + new Vector2(128, 64);
                            vertices[3] = block.Collision + new Vector2(0, 64);

                        }
                    }
                }
                else if (block is Block192)
                {
                    // Block192 is handled like Block64 with a width of 192, both when starting a
                    // run and when widening one.
                    if (!open)
                    {
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(192, 0);
                        vertices[2] = block.Collision + new Vector2(192, 64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;
                    }
                    else if (open == true)
                    {
                        // Example: a run whose top-right is (256,64) followed by a Block192 at
                        // (256,64) extends vertices[1] to (448,64) and vertices[2] to (448,128).
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            vertices[1].X += 192;
                            vertices[2].X += 192;
                        }
                        else
                        {
                            if (vertices[0].X == vertices[3].X)
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if ((vertices[0] == vertices[1]) || (vertices[3] == vertices[2]))
                            {
                                Vector2[] tri = new Vector2[3];
                                if (vertices[0] == vertices[1])
                                {
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[2];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                                else if (vertices[3] == vertices[2])
                                {
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[1];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                            }
                            else
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }

                            // The new run spans 192 pixels from this block's corner and stays open
                            // for the next block.
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(192, 0);
                            vertices[2] = block.Collision + new Vector2(192, 64);
                            vertices[3] = block.Collision + new Vector2(0, 64);

                        }
                    }
                }
                else if (block is Block256)
                {
                    // Block256 is handled like Block64 with a width of 256.
                    if (!open)
                    {
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(256, 0);
                        vertices[2] = block.Collision + new Vector2(256, 64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;
                    }
                    else if (open == true)
                    {
                        // Example: a Block256 at (0,0) then another at (256,0) make one run
                        // reaching (512,0) on top and (512,64) at the bottom.
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            vertices[1].X += 256;
                            vertices[2].X += 256;
                        }
                        else
                        {
                            if (vertices[0].X == vertices[3].X)
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if ((vertices[0] == vertices[1]) || (vertices[3] == vertices[2]))
                            {
                                Vector2[] tri = new Vector2[3];
                                if (vertices[0] == vertices[1])
                                {
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[2];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                                else if (vertices[3] == vertices[2])
                                {
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[1];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                            }
                            else
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }

                            // The new run spans 256 pixels from this block's corner.
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(256, 0);
                            vertices[2] = block.Collision + new Vector2(256, 64);
                            vertices[3] = block.Collision + new Vector2(0, 64);

                        }
                    }
                }
                else if (block is BlockNE64)
                {
                    // A NE64 triangle has its vertical side on the left and a slope falling from
                    // top-left to bottom-right: (x,y), (x+64,y+64), (x,y+64). With no run open it
                    // is emitted alone and no run is opened, since nothing can continue past its
                    // slanted side.
                    if (!open)
                    {
                        // A three-point array is used for the standalone triangle.
                        vertices = new Vector2[3];
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(64, 64);
                        vertices[2] = block.Collision + new Vector2(0, 64);
                        game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                        // vertices goes back to four slots because the rectangle branches write
                        // index 3, which would be out of range on the three-point array.
                        vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                    }
                    else if (open == true)
                    {
                        // Adjacent to the run's top-right corner: the slope becomes the run's
                        // slanted right end, and in every sub-case the run is emitted and open
                        // goes false.
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            //and the last point on our setup list aligns with the down X of the incoming BlockNE's collision...
                            if (vertices[0].X == vertices[3].X)
                            {
                                // Rectangular run: only the bottom-right point moves out by 64, so
                                // the top stays put and the right side becomes the slope. Example:
                                // run (0,0), (128,0), (128,64), (0,64) plus a NE64 at (128,0)
                                // becomes (0,0), (128,0), (192,64), (0,64).
                                vertices[2].X += 64;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else if (vertices[0] == vertices[1])
                            {
                                // A run still holding a lone NW slope meets this NE slope at its
                                // apex, forming one peak triangle. Example: NW64 at (0,0) then
                                // NE64 at (64,0) gives (64,0), (128,64), (0,64).
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = block.Collision + new Vector2(64, 64);
                                tri[2] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;

                            }
                            else if (vertices[3] == vertices[2])
                            {
                                // A run started by a SW slope has its bottom points equal; moving
                                // vertices[2] out by 64 separates them, and all four points are
                                // emitted.
                                vertices[2].X += 64;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else
                            {
                                // Any other run, such as a NW slope widened by rectangles, also
                                // takes the slanted end by moving its bottom-right out by 64.
                                // Example: NW64 at (0,0), Block64 at (64,0), NE64 at (128,0) gives
                                // (64,0), (128,0), (192,64), (0,64).
                                vertices[2].X += 64;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                        }
                        else
                        {
                            //if the degeneracy is left to us, we're pointed the other way
                            if (vertices[0] != vertices[1])
                            {
                                // Not adjacent: the open run is emitted as it stands unless its
                                // top is collapsed, and then the NE slope is emitted on its own.
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            }
                            else
                            {
                                // Collapsed top: the repeated point is dropped and the remaining
                                // three form the triangle.
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = vertices[2];
                                tri[2] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            }
                            // The NE triangle itself becomes its own chunk, and no run is left
                            // open afterwards.
                            vertices = new Vector2[3];
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(64, 64);
                            vertices[2] = block.Collision + new Vector2(0, 64);
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            // Four slots again before any rectangle branch writes index 3.
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            open = false;
                        }
                    }
                }
                else if (block is BlockNW64)
                {
                    // A NW64 slope rises from bottom-left to top-right. It starts a run whose two
                    // top points both sit at the top-right corner (x+64,y), with (x+64,y+64) and
                    // (x,y+64) below, so rectangles to its right can widen the flat part. new
                    // Vector2(64) sets both components to 64.
                    if (!open)
                    {
                        vertices[0] = block.Collision + new Vector2(64, 0);
                        vertices[1] = block.Collision + new Vector2(64, 0);
                        vertices[2] = block.Collision + new Vector2(64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;
                    }
                    else if (open == true)
                    {
                        // An open run is always closed first, without an adjacency test, so a NW
                        // slope never joins a run on its left. A run with no collapsed side is
                        // emitted with its four points.
                        if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                        {
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[0] == vertices[1])
                        {

                            // Collapsed top: the three distinct points are emitted.
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[2];
                            tri[2] = vertices[3];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[3] == vertices[2])
                        {
                            // Collapsed bottom: the two top points and the shared bottom point are
                            // emitted.
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[1];
                            tri[2] = vertices[2];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }

                        // The NW slope then opens a new run in the same collapsed form as when no
                        // run was open.
                        vertices[0] = block.Collision + new Vector2(64, 0);
                        vertices[1] = block.Collision + new Vector2(64, 0);
                        vertices[2] = block.Collision + new Vector2(64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;

                    }
                }
                else if (block is BlockSE64)
                {
                    // A SE64 triangle has a flat top and a slope from the top-right down to the
                    // bottom-left: (x,y), (x+64,y), (x,y+64). With no run open it is emitted alone
                    // and no run opens.
                    if (!open)
                    {
                        vertices = new Vector2[3];
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(64, 0);
                        vertices[2] = block.Collision + new Vector2(0, 64);
                        game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                        // Resetting to four slots keeps index 3 valid for the branches that write
                        // it.
                        vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                    }
                    else if (open == true)
                    {
                        // Adjacent: the slope becomes the run's right end, with the top extended
                        // by 64 and the bottom left where it was, and the run is then emitted and
                        // closed.
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            if (vertices[0].X == vertices[3].X)
                            {
                                // Rectangular run: only the top-right point moves, so the right
                                // side slopes inward toward the bottom. Example: run (0,0),
                                // (64,0), (64,64), (0,64) plus a SE64 at (64,0) gives (0,0),
                                // (128,0), (64,64), (0,64).
                                vertices[1].X += 64;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else if (vertices[0] == vertices[1])
                            {
                                // Run holding a lone NW slope: four points are needed, the NW
                                // apex, this block's top-right, and the NW block's two bottom
                                // corners. Example: NW64 at (0,0), SE64 at (64,0) gives (64,0),
                                // (128,0), (64,64), (0,64).
                                Vector2[] tri = new Vector2[4];
                                tri[0] = vertices[0];
                                tri[1] = block.Collision + new Vector2(64, 0);
                                tri[2] = vertices[2];
                                tri[3] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                tri = new Vector2[3];
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;

                            }
                            else if (vertices[3] == vertices[2])
                            {
                                // Run started by a SW slope: its top-left, this block's top-right
                                // and the shared bottom point make a triangle.
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = block.Collision + new Vector2(64, 0);
                                tri[2] = vertices[2];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else
                            {
                                // Any other run takes the sloped end by moving its top-right out
                                // by 64 before emission.
                                vertices[1].X += 64;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                        }
                        else
                        {
                            // Not adjacent: the open run is closed according to its shape, and
                            // then the SE triangle is emitted alone.
                            if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if (vertices[0] == vertices[1])
                            {
                                // Collapsed top: apex plus both bottom corners.
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = vertices[2];
                                tri[2] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if (vertices[3] == vertices[2])
                            {
                                // Collapsed bottom: both top points plus the shared bottom point.
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = vertices[1];
                                tri[2] = vertices[2];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }

                            // The SE triangle then becomes its own three-point chunk.
                            vertices = new Vector2[3];
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(64, 0);
                            vertices[2] = block.Collision + new Vector2(0, 64);
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                    }
                }
                else if (block is BlockSW64)
                {
                    // A SW64 slope starts a run from its top-left, its top-right, and its
                    // bottom-right given twice, so the bottom edge has zero length while
                    // rectangles to its right can widen the run. new Vector2(64) is (64, 64).
                    if (!open)
                    {
                        // A new four-slot array is made here, so an earlier three-point array
                        // cannot be left in vertices.
                        vertices = new Vector2[4];
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(64, 0);
                        vertices[2] = block.Collision + new Vector2(64);
                        vertices[3] = block.Collision + new Vector2(64);
                        open = true;
                    }
                    else
                    {
                        // Any open run is closed first, whatever its position relative to this
                        // block, as with NW slopes.
                        if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                        {
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[0] == vertices[1])
                        {
                            // Collapsed top: emit the three distinct points.
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[2];
                            tri[2] = vertices[3];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[3] == vertices[2])
                        {
                            // Collapsed bottom: emit both top points and the shared bottom.
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[1];
                            tri[2] = vertices[2];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }

                        // The SW slope then opens the new run, which stays open for the blocks
                        // after it.
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(64, 0);
                        vertices[2] = block.Collision + new Vector2(64);
                        vertices[3] = block.Collision + new Vector2(64);
                        open = true;

                    }
                }
                else if (block is BlockNE128)
                {
                    // NE128 is the NE slope stretched to 128 across and 64 down: (x,y),
                    // (x+128,y+64), (x,y+64). Alone it is emitted as its own chunk and no run
                    // opens.
                    if (!open)
                    {
                        // The standalone triangle uses a three-point array.
                        vertices = new Vector2[3];
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(128, 64);
                        vertices[2] = block.Collision + new Vector2(0, 64);
                        game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                        vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                    }
                    else if (open == true)
                    {
                        // Adjacent: the long slope closes the run, which is then emitted, and open
                        // goes false in every sub-case.
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            // Rectangular run: the bottom-right point moves 128 out, giving a long
                            // shallow end. Example: run to (64,0) with a NE128 at (64,0) becomes
                            // (0,0), (64,0), (192,64), (0,64).
                            if (vertices[0].X == vertices[3].X)
                            {
                                // Only vertices[2] moves, so the top edge keeps its length.
                                vertices[2].X += 128;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else if (vertices[0] == vertices[1])
                            {
                                // Run holding a lone NW slope: apex, this slope's bottom-right and
                                // the NW block's bottom-left form one wide peak triangle.
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = block.Collision + new Vector2(128, 64);
                                tri[2] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;

                            }
                            else if (vertices[3] == vertices[2])
                            {
                                // Run with a collapsed bottom: four points are built from the
                                // run's top-left, this block's corner, the shared bottom point
                                // moved 128 right, and this block's bottom-left.
                                Vector2[] tri = new Vector2[4];
                                tri[0] = vertices[0];
                                tri[1] = block.Collision;
                                tri[2] = vertices[2] + new Vector2(128, 0);
                                tri[3] = block.Collision + new Vector2(0, 64);
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else
                            {
                                // Any other run moves its bottom-right 128 out and is emitted with
                                // all four points.
                                vertices[2].X += 128;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                        }
                        else
                        {
                            // Not adjacent: the run is emitted unless its top is collapsed, in
                            // which case its three distinct points are emitted; then the NE128
                            // triangle follows alone.
                            if (vertices[0] != vertices[1])
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            }
                            else
                            {
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = vertices[2];
                                tri[2] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            }
                            // The NE128 triangle itself becomes a separate chunk.
                            vertices = new Vector2[3];
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(128, 64);
                            vertices[2] = block.Collision + new Vector2(0, 64);
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                    }
                }
                else if (block is BlockNW128)
                {
                    // NW128 works like NW64 with the flat part starting 128 to the right: both top
                    // points at (x+128,y), the bottom at (x+128,y+64) and (x,y+64).
                    if (!open)
                    {
                        // The two equal top points mark the run's collapsed top until a rectangle
                        // widens it.
                        vertices[0] = block.Collision + new Vector2(128, 0);
                        vertices[1] = block.Collision + new Vector2(128, 0);
                        vertices[2] = block.Collision + new Vector2(128, 64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;
                    }
                    else if (open == true)
                    {
                        // An open run is closed first without an adjacency test; a run with no
                        // collapsed side is emitted as a quad.
                        if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                        {
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[0] == vertices[1])
                        {

                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[2];
                            tri[2] = vertices[3];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[3] == vertices[2])
                        {
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[1];
                            tri[2] = vertices[2];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }

                        // The NW128 slope opens the new run in its collapsed form, and open stays
                        // true.
                        vertices[0] = block.Collision + new Vector2(128, 0);
                        vertices[1] = block.Collision + new Vector2(128, 0);
                        vertices[2] = block.Collision + new Vector2(128, 64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;

                    }
                }
                else if (block is BlockSE128)
                {
                    // SE128 is the SE slope stretched to 128: (x,y), (x+128,y), (x,y+64). With no
                    // run it is emitted alone.
                    if (!open)
                    {
                        // Three-point array for the standalone triangle.
                        vertices = new Vector2[3];
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(128, 0);
                        vertices[2] = block.Collision + new Vector2(0, 64);
                        game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                        vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                    }
                    else if (open == true)
                    {
                        // Adjacent: the slope becomes the run's right end by extending the top,
                        // and the run is emitted and closed.
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            if (vertices[0].X == vertices[3].X)
                            {
                                // Rectangular run: the top-right moves 128 out while the bottom
                                // stays. Example: run to (64,0) plus a SE128 at (64,0) gives
                                // (0,0), (192,0), (64,64), (0,64).
                                vertices[1].X += 128;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else if (vertices[0] == vertices[1])
                            {
                                // Run holding a lone NW slope: four points from the NW apex, this
                                // block's top-right and the NW block's bottom corners.
                                Vector2[] tri = new Vector2[4];
                                tri[0] = vertices[0];
                                tri[1] = block.Collision + new Vector2(128, 0);
                                tri[2] = vertices[2];
                                tri[3] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;

                            }
                            else if (vertices[3] == vertices[2])
                            {
                                // Run started by a SW slope: its top-left, this block's top-right
                                // and the shared bottom point form a triangle.
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = block.Collision + new Vector2(128, 0);
                                tri[2] = vertices[2];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else
                            {
                                // Other runs move their top-right 128 out before being emitted.
                                vertices[1].X += 128;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                        }
                        else
                        {
                            // Not adjacent: the run is emitted according to its shape, then the
                            // SE128 triangle is emitted alone.
                            if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if (vertices[0] == vertices[1])
                            {
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = vertices[2];
                                tri[2] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if (vertices[3] == vertices[2])
                            {
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = vertices[1];
                                tri[2] = vertices[2];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }

                            // The SE128 triangle becomes its own chunk.
                            vertices = new Vector2[3];
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(128, 0);
                            vertices[2] = block.Collision + new Vector2(0, 64);
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                    }
                }
                else if (block is BlockSW128)
                {
                    // SW128 starts a run from (x,y), (x+128,y) and (x+128,y+64) given twice, the
                    // SW form stretched to 128 across.
                    if (!open)
                    {
                        // The two equal bottom points mark the collapsed bottom that the closing
                        // branches test for.
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(128, 0);
                        vertices[2] = block.Collision + new Vector2(128, 64);
                        vertices[3] = block.Collision + new Vector2(128, 64);
                        open = true;
                    }
                    else if (open == true)
                    {
                        // Any open run is emitted first by its shape, without checking adjacency.
                        if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                        {
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[0] == vertices[1])
                        {
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[2];
                            tri[2] = vertices[3];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[3] == vertices[2])
                        {
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[1];
                            tri[2] = vertices[2];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }

                        // The SW128 slope then becomes the open run.
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(128, 0);
                        vertices[2] = block.Collision + new Vector2(128, 64);
                        vertices[3] = block.Collision + new Vector2(128, 64);
                        open = true;

                    }
                }
                else if (block is BlockNE128tall)
                {
                    // Tall slopes never merge: any open run is emitted according to its shape and
                    // closed, then the 64 by 128 triangle is emitted alone.
                    if (open == true)
                    {

                        // A run with no collapsed side is emitted with its four points.
                        if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                        {
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                        }
                        else if (vertices[0] == vertices[1])
                        {
                            // Collapsed top: three distinct points.
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[2];
                            tri[2] = vertices[3];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                        }
                        else if (vertices[3] == vertices[2])
                        {
                            // Collapsed bottom: both top points and the shared bottom.
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[1];
                            tri[2] = vertices[2];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                        }

                        // open goes false so the next block starts a fresh run; vertices is
                        // overwritten just below.
                        open = false;

                    }



                    // The tall NE triangle is (x,y), (x+64,y+128), (x,y+128), with the vertical
                    // side on the left.
                    vertices = new Vector2[3];
                    vertices[0] = block.Collision;
                    vertices[1] = block.Collision + new Vector2(64, 128);
                    vertices[2] = block.Collision + new Vector2(0, 128);
                    game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                }
                else if (block is BlockNW128tall)
                {
                    // The tall NW slope follows the same steps: the open run is emitted by its
                    // shape and closed before the triangle.
                    if (open == true)
                    {

                        // A run with no collapsed side is emitted as a quad.
                        if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                        {
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                        }
                        else if (vertices[0] == vertices[1])
                        {
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[2];
                            tri[2] = vertices[3];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                        }
                        else if (vertices[3] == vertices[2])
                        {
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[1];
                            tri[2] = vertices[2];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                        }

                        open = false;

                    }



                    // The tall NW triangle is (x+64,y), (x+64,y+128), (x,y+128), with the vertical
                    // side on the right.
                    vertices = new Vector2[3];
                    vertices[0] = block.Collision + new Vector2(64, 0);
                    vertices[1] = block.Collision + new Vector2(64, 128);
                    vertices[2] = block.Collision + new Vector2(0, 128);
                    game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                }
                // When the current block is the last entry of blockList, whatever vertices holds
                // at that moment is emitted as a final chunk, so a run still open when the list
                // ends is kept.
                if (block == game.blockList.Last())
                {
                    game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                }
            }
            #endregion

            // Each light from the file becomes a Light with its radius and colour, sharing the
            // game's light effect.
            for (int i = 0; i < game.currentLevel.Lights.Count; i++)
            {
                game.lightList.Add(new Light(game.currentLevel.Lights[i].Position, true, game.currentLevel.Lights[i].radius, game.currentLevel.Lights[i].color, game, game.lightEffect));
            }

            // start holds the raw PlayerStart from the file; the (-640, -360) shift is applied
            // only at the return.
            start = game.currentLevel.PlayerStart;
            
            // Vines, rope bridges and cloths all go into ragdollList, so ClearLevel removes all
            // three kinds at once; every vine is built with the same fixed parameters, only its
            // position comes from the file.
            for (int i = 0; i < game.currentLevel.Vines.Count; i++)
            {
                game.ragdollList.Add(new Vine(7, 32, game.currentLevel.Vines[i].Position, 0.8f, true, 10, game));
            }
            
            // Pickup type strings map one to one onto PickupType values through the manager; an
            // unknown string adds nothing.
            for (int i = 0; i < game.currentLevel.Pickups.Count; i++)
            {
                
                switch (game.currentLevel.Pickups[i].type)
                {
                    case "Coolant":
                        game.thePickupManager.AddPickup(PickupType.COOLANT, game.currentLevel.Pickups[i].Position);
                        break;
                    case "FireUpgrade":
                        game.thePickupManager.AddPickup(PickupType.FIRE_UPGRADE, game.currentLevel.Pickups[i].Position);
                        break;
                    case "IceUpgrade":
                        game.thePickupManager.AddPickup(PickupType.ICE_UPGRADE, game.currentLevel.Pickups[i].Position);
                        break;
                    case "LightningUpgrade":
                        game.thePickupManager.AddPickup(PickupType.LIGHTNING_UPGRADE, game.currentLevel.Pickups[i].Position);
                        break;
                    case "AcidUpgrade":
                        game.thePickupManager.AddPickup(PickupType.ACID_UPGRADE, game.currentLevel.Pickups[i].Position);
                        break;
                    case "MeatHaunch":
                        game.thePickupManager.AddPickup(PickupType.MEAT_HAUNCH, game.currentLevel.Pickups[i].Position);
                        break;
                    case "HotPepper":
                        game.thePickupManager.AddPickup(PickupType.HOT_PEPPER, game.currentLevel.Pickups[i].Position);
                        break;
                    case "Fossil":
                        game.thePickupManager.AddPickup(PickupType.FOSSIL, game.currentLevel.Pickups[i].Position);
                        break;
                }        
            }


            // The enemy list is emptied here as well, so the enemies always match the file
            // exactly, even when the caller did not run ClearLevel.
            game.enemyList.Clear();
            // One Random is shared by every enemy of the level; the parameterless constructor
            // seeds it from the clock, so enemy randomness differs between loads.
            Random random = new Random();
            for (int i = 0; i < game.currentLevel.Enemies.Count; i++)
            {
                // The first eight types start Stationary and receive their EnemyType; the
                // remaining types start Attacking and take no type argument. Names must match
                // exactly, and any other name creates no enemy.
                if (game.currentLevel.Enemies[i].type == "Caveman")
                {
                    Caveman cave = new Caveman(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.Caveman);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "RangedCaveman")
                {
                    RangedCaveman cave = new RangedCaveman(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.RangedCaveman);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "Mutant")
                {
                    Mutant cave = new Mutant(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.Mutant);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "SkullTeam")
                {
                    SkullTeam cave = new SkullTeam(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.SkullTeam);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "FieryCaveman")
                {
                    FieryCaveman cave = new FieryCaveman(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.FieryCaveman);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "Yeti")
                {
                    Yeti cave = new Yeti(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.Yeti);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "SlowSwarm")
                {
                    SlowSwarm cave = new SlowSwarm(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.SlowSwarm);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "AttackSwarm")
                {
                    AttackSwarm cave = new AttackSwarm(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.AttackSwarm);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "Leela")
                {
                    Leela leela = new Leela(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(leela);
                }
                else if (game.currentLevel.Enemies[i].type == "Babi")
                {
                    Babi babi = new Babi(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(babi);
                }
                else if (game.currentLevel.Enemies[i].type == "ScourgeRobotron")
                {
                    ScourgeRobotron scourge = new ScourgeRobotron(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(scourge);
                }
                else if (game.currentLevel.Enemies[i].type == "Sphinctor")
                {
                    Sphinctor sphinctor = new Sphinctor(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(sphinctor);
                }
                else if (game.currentLevel.Enemies[i].type == "Parallox")
                {
                    Parallox paral = new Parallox(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(paral);
                }
                else if (game.currentLevel.Enemies[i].type == "ParalloxRight")
                {
                    ParalloxRight paral = new ParalloxRight(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(paral);
                }
                else if (game.currentLevel.Enemies[i].type == "ParalloxLeft")
                {
                    ParalloxLeft paral = new ParalloxLeft(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(paral);
                }
                else if (game.currentLevel.Enemies[i].type == "NukLuk")
                {
                    NukLuk nuk = new NukLuk(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(nuk);
                }
            }


            // Only the three stone box types are recognised; other rigid body types are skipped.
            for (int i = 0; i < game.currentLevel.RigidBodies.Count; i++)
            {

                switch (game.currentLevel.RigidBodies[i].type)
                {
                    case "StoneBox":
                            game.rigidList.Add(new StoneBox(game.currentLevel.RigidBodies[i].Position, game));
                        break;
                    case "TallStoneBox":
                        game.rigidList.Add(new TallStoneBox(game.currentLevel.RigidBodies[i].Position, game));
                        break;
                    case "LongStoneBox":
                        game.rigidList.Add(new LongStoneBox(game.currentLevel.RigidBodies[i].Position, game));
                        break;

                }

                
            }

            // Checkpoint strings map onto CheckpointType values; unknown ones add nothing, which
            // also means they can never become lastCheckpoint below.
            for (int i = 0; i < game.currentLevel.Checkpoints.Count; i++)
            {
                switch (game.currentLevel.Checkpoints[i].Type)
                {
                    case "Start":
                        game.checkpointList.Add(new Checkpoint(CheckpointType.Start, game.currentLevel.Checkpoints[i].Position, game));
                        break;
                    case "Midpoint":
                        game.checkpointList.Add(new Checkpoint(CheckpointType.Midpoint, game.currentLevel.Checkpoints[i].Position, game));
                        break;
                    case "End":
                        game.checkpointList.Add(new Checkpoint(CheckpointType.End, game.currentLevel.Checkpoints[i].Position, game));
                        break;
                }


            }

            // Rope bridges hang between their start and end points and share ragdollList with
            // vines and cloths.
            for (int i = 0; i < game.currentLevel.Bridges.Count; i++)
            {
                game.ragdollList.Add(new RopeBridge(game.currentLevel.Bridges[i].startPoint, game.currentLevel.Bridges[i].endPoint, 0.5f, true, 25, game));
            }
            
            
            // gateCount pairs each button with its gate: both get the same index and buttonList is
            // keyed by it, so entry i of buttongateList yields button i and gate i. Both lists are
            // emptied first so keys 0, 1, 2 cannot collide with a previous level's.
            int gateCount = 0;
            game.buttonList.Clear();
            game.gateList.Clear();

            for (int i = 0; i < game.currentLevel.buttongateList.Count; i++)
            {
                game.buttonList.Add(gateCount, new SwitchButton(game.currentLevel.buttongateList[i].buttonPos, 0, false, gateCount, game));

                // Horizontal gates are built at 90 degrees, converted to radians, and vertical
                // ones at 0.
                if (game.currentLevel.buttongateList[i].Horizontal)
                {
                    game.gateList.Add(new Gate(game.currentLevel.buttongateList[i].gateStart, game.currentLevel.buttongateList[i].gateEnd, MathHelper.ToRadians(90), gateCount, game));
                }
                else
                {
                    game.gateList.Add(new Gate(game.currentLevel.buttongateList[i].gateStart, game.currentLevel.buttongateList[i].gateEnd, 0, gateCount, game));
                }
                
                gateCount++;
            }

            // Cloth length is truncated to int, and the texture name is passed as it appears in
            // the file.
            for (int i = 0; i < game.currentLevel.Cloths.Count; i++)
            {
                game.ragdollList.Add(new Cloth(game.currentLevel.Cloths[i].Segments, (int)game.currentLevel.Cloths[i].Length, game.currentLevel.Cloths[i].Position, 0.5f, true, 25, game.currentLevel.Cloths[i].TextureName, game));
            }


            
            // Only the "Simple" type is recognised; the list is cleared first so breakables from a
            // previous level never remain.
            game.breakableList.Clear();
            for (int i = 0; i < game.currentLevel.breakableList.Count; i++)
            {
                switch (game.currentLevel.breakableList[i].Type)
                {
                    case "Simple":
                        game.breakableList.Add(new Breakable(BreakableType.Simple, game.currentLevel.breakableList[i].Position, game));
                        break;
                }
            }

            // Each overlay loads its texture from CustomArt/<Texture> and also keeps the name,
            // which EditRefresh's '*' layer uses to write overlays back into the level.
            for (int i = 0; i < game.currentLevel.CustomArtList.Count; i++)
            {
                game.customArtList.Add(new CustomArtOverlay(game.currentLevel.CustomArtList[i].Position, game.currentLevel.CustomArtList[i].Rotation, game.currentLevel.CustomArtList[i].Scaling, game.currentLevel.CustomArtList[i].Layer, game.Content.Load<Texture2D>("CustomArt/" + game.currentLevel.CustomArtList[i].Texture), game.currentLevel.CustomArtList[i].Texture, game));
            }


            // lastCheckpoint ends up as the last Start checkpoint in list order; if the level has
            // none, it keeps whatever it held before.
            for (int i = 0; i < game.checkpointList.Count; i++)
            {
                if (game.checkpointList[i].Type == CheckpointType.Start)
                {
                    game.lastCheckpoint = game.checkpointList[i];
                }
            }

            // Editor only: the ground bounds are set again in pixels, and the paint grid is
            // rebuilt from the file so EditRefresh can later derive regions and excavations from
            // it.
            if (forEdit)
            {
                game.groundOrigin1 = game.currentLevel.groundOrigin1 * 64;
                game.groundOrigin2 = game.currentLevel.groundOrigin2 * 64;

                game.groundEnd1 = game.currentLevel.groundEnd1 * 64;
                game.groundEnd2 = game.currentLevel.groundEnd2 * 64;
                // Every cell starts White before the regions and excavations are painted over it.
                for (int i = 0; i < game.groundEdit.GetLength(0); i++)
                {
                    for (int j = 0; j < game.groundEdit.GetLength(1); j++)
                    {
                        game.groundEdit[i, j] = Color.White;
                    }
                }
                // Region 2 and then region 1 are painted Black over their tile ranges, origin
                // inclusive and end exclusive. Example: origin (2,10) with end (5,12) paints
                // columns 2 to 4 of rows 10 and 11.
                for (int i = (int)game.currentLevel.groundOrigin2.X; i < game.currentLevel.groundEnd2.X; i++)
                {
                    for (int j = (int)game.currentLevel.groundOrigin2.Y; j < game.currentLevel.groundEnd2.Y; j++)
                    {
                        game.groundEdit[i, j] = Color.Black;
                    }
                }
                for (int i = (int)game.currentLevel.groundOrigin1.X; i < game.currentLevel.groundEnd1.X; i++)
                {
                    for (int j = (int)game.currentLevel.groundOrigin1.Y; j < game.currentLevel.groundEnd1.Y; j++)
                    {
                        game.groundEdit[i, j] = Color.Black;
                    }
                }
                
                // Each excavation is painted as a single-row run of Width cells starting at column
                // X/64 on row Y/64, Gray for list 1. Example: (256, 640) with Width 3 paints cells
                // (4,10), (5,10) and (6,10); Height is not used.
                foreach (Rectangle rect in game.currentLevel.excavatorList1)
                {
                    game.excavatorList1.Add(rect);
                    for (int i = 0; i < rect.Width; i++)
                    {
                        game.groundEdit[rect.X / 64 + i, rect.Y / 64] = Color.Gray;
                    }
                }
                // List 2 runs are painted White, the same colour as cells outside the ground
                // regions.
                foreach (Rectangle rect in game.currentLevel.excavatorList2)
                {
                    game.excavatorList2.Add(rect);
                    for (int i = 0; i < rect.Width; i++)
                    {
                        game.groundEdit[rect.X / 64 + i, rect.Y / 64] = Color.White;
                    }
                }
               
            }
            // Example: a PlayerStart of (2000, 1000) is returned as (1360, 640).
            return start + new Vector2(-640, -360);
        }

        /// <summary>
        /// Same build as LoadLevel, but the XML comes from UserLevels in the player's storage
        /// container, the savegame is never written, and the intro banner is armed even for
        /// editing. For editing it clears the current level itself; for play it relies on
        /// StartLevel having already called ClearLevel.
        /// </summary>
        public Vector2 LoadCustomLevel(String filename, bool forEdit)
        {
            if (forEdit)
            {
                // Only the edit path clears here, since StartLevel clears before calling this for
                // play.
                ClearLevel();
            }

            // Unlike LoadLevel, the intro banner is armed whether or not the load is for editing.
            game.levelIntroTimer = 200;
            game.levelIntroPosition = new Vector2(640, 50);

            // The storage container is opened under "SplodeFramework" and disposed once the file
            // has been read.
            using (StorageContainer container = game.device.OpenContainer("SplodeFramework"))
            {
                // Path.Combine adds the folder and the extension is concatenated afterwards.
                // Example: "mine" reads UserLevels/mine.xml inside the container.
                String FilePath = Path.Combine(container.Path, "UserLevels/") + filename + ".xml";

                using FileStream SaveFile = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                XmlSerializer LevelDeserializer = new XmlSerializer(typeof(XMLTypes.Level));

                // A missing or malformed file throws before any level object is created; the using
                // block still disposes the container as the exception leaves it.
                game.currentLevel = (XMLTypes.Level)LevelDeserializer.Deserialize(SaveFile);
                SaveFile.Close();
            }

            if (!forEdit)
            {
                // Low gravity uses the same four exact names as campaign levels, so a user level
                // given one of those names also gets it.
                if (game.currentLevel.Name == "Like Having Springs For Feet"
                    || game.currentLevel.Name == "Where On Earth Am I"
                    || game.currentLevel.Name == "Final Boss"
                    || game.currentLevel.Name == "Parallox")
                {
                    game.lowGrav = true;
                }
                else
                {
                    game.lowGrav = false;
                }

                if (!game.trialMode)
                {
                    // A user level refills health but leaves the campaign savegame alone, since
                    // LOAD GAME can only start campaign levels.
                    game.thePlayer.Health = game.thePlayer.MaxHealth;
                }
            }

            // Absent lists are replaced with empty ones, as in LoadLevel, so the build loops below
            // never meet null.
            if (game.currentLevel.excavatorList1 == null)
            {
                game.currentLevel.excavatorList1 = new List<Rectangle>();
            }
            if (game.currentLevel.excavatorList2 == null)
            {
                game.currentLevel.excavatorList2 = new List<Rectangle>();
            }
            if (game.currentLevel.Blocks == null)
            {
                game.currentLevel.Blocks = new List<BlockInfo>();
            }
            if (game.currentLevel.Bridges == null)
            {
                game.currentLevel.Bridges = new List<BridgeInfo>();
            }
            if (game.currentLevel.Cloths == null)
            {
                game.currentLevel.Cloths = new List<ClothInfo>();
            }
            if (game.currentLevel.Enemies == null)
            {
                game.currentLevel.Enemies = new List<EnemyInfo>();
            }
            if (game.currentLevel.Lights == null)
            {
                game.currentLevel.Lights = new List<LightInfo>();
            }
            if (game.currentLevel.Vines == null)
            {
                game.currentLevel.Vines = new List<VineInfo>();
            }
            if (game.currentLevel.Pickups == null)
            {
                game.currentLevel.Pickups = new List<PickupInfo>();
            }
            if (game.currentLevel.RigidBodies == null)
            {
                game.currentLevel.RigidBodies = new List<RigidBodyInfo>();
            }
            if (game.currentLevel.blockerList == null)
            {
                game.currentLevel.blockerList = new List<RigidBlockerInfo>();
            }
            if (game.currentLevel.Checkpoints == null)
            {
                game.currentLevel.Checkpoints = new List<CheckpointInfo>();
            }
            if (game.currentLevel.buttongateList == null)
            {
                game.currentLevel.buttongateList = new List<ButtonGateInfo>();
            }
            if (game.currentLevel.CustomArtList == null)
            {
                game.currentLevel.CustomArtList = new List<CustomArtInfo>();
            }
            if (game.currentLevel.breakableList == null)
            {
                game.currentLevel.breakableList = new List<BreakableInfo>();
            }
            if (game.currentLevel.SandBlocks == null)
            {
                game.currentLevel.SandBlocks = new List<Vector2>();
            }
            if (game.currentLevel.WaterBlocks == null)
            {
                game.currentLevel.WaterBlocks = new List<Vector2>();
            }
            if (game.currentLevel.DeathBlocks == null)
            {
                game.currentLevel.DeathBlocks = new List<Vector2>();
            }
            // Playing loads the level's two songs; editing allocates the tile paint grid from
            // Dimensions instead.
            if (!forEdit)
            {
                game.intro = game.Content.Load<Song>("Music/" + game.currentLevel.musicIntro);
                game.loop = game.Content.Load<Song>("Music/" + game.currentLevel.musicLoop);
            }
            else
            {
                // One cell per 64-pixel tile; everything painted later must fall inside these
                // bounds.
                game.groundEdit = new Color[(int)game.currentLevel.Dimensions.X, (int)game.currentLevel.Dimensions.Y];
            }

            Vector2 start = Vector2.Zero;

            // Unknown or missing ArtSet strings keep generic, matching being exact and
            // case-sensitive.
            ArtSet level = ArtSet.generic;
            switch (game.currentLevel.ArtSet)
            {
                case "arctic":
                    level = ArtSet.arctic;
                    break;
                case "desert":
                    level = ArtSet.desert;
                    break;
                case "jungle":
                    level = ArtSet.jungle;
                    break;
                case "lab":
                    level = ArtSet.lab;
                    break;
                case "moon":
                    level = ArtSet.moon;
                    break;
                case "mountain":
                    level = ArtSet.mountain;
                    break;
                case "generic":
                    level = ArtSet.generic;
                    break;
            }
            // Textures, enemy textures and precipitation are reloaded only when the art set
            // differs from the one active now.
            if (level != game.artSet)
            {
                game.artSet = level;
                game.theMenagerie.LoadTextures(game.currentLevel.Enemies);
                game.thePrecipitation = new Precipitation(game, level, game.currentLevel.PrecipitationDensity);

                // This loader also loads the wave-grass texture into grass64, which LoadLevel does
                // not load.
                game.grass64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_grassWave");
                game.sand64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_lava64");
                game.water64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_water64");
                game.block64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_block64");
                game.block64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_block64");
                game.block128 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_block128");
                game.block192 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_block192");
                game.block256 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_block256");
                game.NEslope64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_NEslope64");
                game.NWslope64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_NWslope64");
                game.SEslope64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_SEslope64");
                game.SWslope64 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_SWslope64");
                game.NEslope128 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_NEslope128");
                game.NWslope128 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_NWslope128");
                game.SEslope128 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_SEslope128");
                game.SWslope128 = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_SWslope128");
                game.NEslope128tall = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_NEslope128tall");
                game.NWslope128tall = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_NWslope128tall");

                game.stoneBox = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_stoneBox");
                game.longstoneBox = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_longstoneBox");
                game.tallstoneBox = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_tallstoneBox");

                game.bridgeSection = game.Content.Load<Texture2D>("Environment/" + level + "/" + level + "_section");
            }

            // Ground bounds are converted from tiles to pixels by multiplying by 64.
            game.groundOrigin1 = game.currentLevel.groundOrigin1 * 64;
            game.groundEnd1 = game.currentLevel.groundEnd1 * 64;

            game.groundOrigin2 = game.currentLevel.groundOrigin2 * 64;
            game.groundEnd2 = game.currentLevel.groundEnd2 * 64;

            // Excavation rectangles are copied unchanged: pixel X and Y, Width in tiles.
            for (int i = 0; i < game.currentLevel.excavatorList1.Count; i++)
            {
                game.excavatorList1.Add(game.currentLevel.excavatorList1[i]);
            }
            for (int i = 0; i < game.currentLevel.excavatorList2.Count; i++)
            {
                game.excavatorList2.Add(game.currentLevel.excavatorList2[i]);
            }

            // Block types map as in LoadLevel: Grass becomes a Block64, Boundary a BottomBounds,
            // unknown strings are skipped, and file order is kept for the merging below.
            for (int i = 0; i < game.currentLevel.Blocks.Count; i++)
            {
                switch (game.currentLevel.Blocks[i].Type)
                {
                    case "Block64":
                        game.blockList.Add(new Block64(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "Block128":
                        game.blockList.Add(new Block128(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "Block192":
                        game.blockList.Add(new Block192(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "Block256":
                        game.blockList.Add(new Block256(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockNE64":
                        game.blockList.Add(new BlockNE64(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockNE128":
                        game.blockList.Add(new BlockNE128(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockNE128tall":
                        game.blockList.Add(new BlockNE128tall(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockNW64":
                        game.blockList.Add(new BlockNW64(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockNW128":
                        game.blockList.Add(new BlockNW128(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockNW128tall":
                        game.blockList.Add(new BlockNW128tall(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockSE64":
                        game.blockList.Add(new BlockSE64(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockSE128":
                        game.blockList.Add(new BlockSE128(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockSW64":
                        game.blockList.Add(new BlockSW64(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "BlockSW128":
                        game.blockList.Add(new BlockSW128(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "Grass":
                        game.blockList.Add(new Block64(game, game.currentLevel.Blocks[i].Position, true, true));
                        break;
                    case "Boundary":
                        game.blockList.Add(new BottomBounds(game, game.currentLevel.Blocks[i].Position));
                        break;
                }
            }

            // Death, sand and water blocks are built from bare positions, each into its own list.
            for (int i = 0; i < game.currentLevel.DeathBlocks.Count; i++)
            {
                game.deathBlockList.Add(new DeathBlock(game, new Vector2(game.currentLevel.DeathBlocks[i].X, game.currentLevel.DeathBlocks[i].Y)));
            }
            for (int i = 0; i < game.currentLevel.SandBlocks.Count; i++)
            {
                game.sandBlockList.Add(new SandBlock(game, new Vector2(game.currentLevel.SandBlocks[i].X, game.currentLevel.SandBlocks[i].Y), false));
            }
            for (int i = 0; i < game.currentLevel.WaterBlocks.Count; i++)
            {
                game.waterBlockList.Add(new WaterBlock(game, new Vector2(game.currentLevel.WaterBlocks[i].X, game.currentLevel.WaterBlocks[i].Y), false));
            }
            // Blockers go into blockerList and never reach the chunk merging.
            for (int i = 0; i < game.currentLevel.blockerList.Count; i++)
            {
                game.blockerList.Add(new RigidBlocker(game, game.currentLevel.blockerList[i].Position));
            }

            #region Horizontal Collision Chunk generation

            // Same merging pass as in LoadLevel: one run of four points, widened by rectangular
            // blocks that start at its top-right corner and closed by any block that does not,
            // with slopes opening or ending runs.
            Vector2[] vertices = new Vector2[4];
            // Starts false because no run exists before the first block.
            bool open = false;
            for (int i = 0; i < game.blockList.Count; i++)
            {
                // Collision is treated as the block's top-left corner, with Y growing downward.
                Block block = game.blockList[i];
                // The first matching type test handles the block; unmatched types leave the run
                // untouched.
                if (block is Block64)
                {
                    // No run open: the 64-pixel square starts one.
                    if (!open)
                    {
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(64, 0);
                        vertices[2] = block.Collision + new Vector2(64, 64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;
                    }
                    else if (open == true)
                    {
                        // Joins only when the block starts exactly at the run's top-right corner
                        // on the same top line. Example: run top-right (64,0) and a Block64 at
                        // (64,0) widen to (128,0) and (128,64).
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            // Moving only the right-hand points keeps any slanted left end of the
                            // run.
                            vertices[1].X += 64;
                            vertices[2].X += 64;
                        }
                        else
                        {
                            // A vertical left edge means a plain rectangle, emitted with four
                            // points.
                            if (vertices[0].X == vertices[3].X)
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                // A new array keeps the emitted chunk's array from being rewritten
                                // by the restart.
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if ((vertices[0] == vertices[1]) || (vertices[3] == vertices[2]))
                            {
                                // Collapsed top or bottom means a lone starting slope, emitted as
                                // a triangle.
                                Vector2[] tri = new Vector2[3];
                                if (vertices[0] == vertices[1])
                                {
                                    // Collapsed top: apex and both bottom corners.
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[2];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                                else if (vertices[3] == vertices[2])
                                {
                                    // Collapsed bottom: both top corners and the shared bottom
                                    // corner.
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[1];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                            }
                            else
                            {
                                // A slanted-left run with a flat top is emitted with all four
                                // points.
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }

                            // The current block restarts the run, and open stays true.
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(64, 0);
                            vertices[2] = block.Collision + new Vector2(64, 64);
                            vertices[3] = block.Collision + new Vector2(0, 64);
                        }
                    }
                }
                else if (block is Block128)
                {
                    // Block128 starts or widens a run 128 pixels at a time, otherwise as Block64.
                    if (!open)
                    {
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(128, 0);
                        vertices[2] = block.Collision + new Vector2(128, 64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;
                    }
                    else if (open == true)
                    {
                        // Example: a run from (0,0) to (128,0) plus a Block128 at (128,0) reaches
                        // (256,0) on top.
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            vertices[1].X += 128;
                            vertices[2].X += 128;
                        }
                        else
                        {
                            // The run is closed by shape before the restart.
                            if (vertices[0].X == vertices[3].X)
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if ((vertices[0] == vertices[1]) || (vertices[3] == vertices[2]))
                            {
                                Vector2[] tri = new Vector2[3];
                                if (vertices[0] == vertices[1])
                                {
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[2];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                                else if (vertices[3] == vertices[2])
                                {
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[1];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                            }
                            else
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }

                            // The restarted run is 128 pixels wide.
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(128, 0);
                            vertices[2] = block.Collision + new Vector2(128, 64);
                            vertices[3] = block.Collision + new Vector2(0, 64);
                        }
                    }
                }
                else if (block is Block192)
                {
                    // Block192 starts or widens a run 192 pixels at a time.
                    if (!open)
                    {
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(192, 0);
                        vertices[2] = block.Collision + new Vector2(192, 64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;
                    }
                    else if (open == true)
                    {
                        // Example: a Block192 at (64,128) after a run whose top-right is (64,128)
                        // extends it to (256,128).
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            vertices[1].X += 192;
                            vertices[2].X += 192;
                        }
                        else
                        {
                            // Closing follows the same shape cases as for smaller blocks.
                            if (vertices[0].X == vertices[3].X)
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if ((vertices[0] == vertices[1]) || (vertices[3] == vertices[2]))
                            {
                                Vector2[] tri = new Vector2[3];
                                if (vertices[0] == vertices[1])
                                {
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[2];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                                else if (vertices[3] == vertices[2])
                                {
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[1];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                            }
                            else
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }

                            // The restarted run is 192 pixels wide.
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(192, 0);
                            vertices[2] = block.Collision + new Vector2(192, 64);
                            vertices[3] = block.Collision + new Vector2(0, 64);
                        }
                    }
                }
                else if (block is Block256)
                {
                    // Block256 starts or widens a run 256 pixels at a time.
                    if (!open)
                    {
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(256, 0);
                        vertices[2] = block.Collision + new Vector2(256, 64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;
                    }
                    else if (open == true)
                    {
                        // Example: a run from (0,0) to (64,0) plus a Block256 at (64,0) reaches
                        // (320,0).
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            vertices[1].X += 256;
                            vertices[2].X += 256;
                        }
                        else
                        {
                            // Same three closing cases as the other rectangles.
                            if (vertices[0].X == vertices[3].X)
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if ((vertices[0] == vertices[1]) || (vertices[3] == vertices[2]))
                            {
                                Vector2[] tri = new Vector2[3];
                                if (vertices[0] == vertices[1])
                                {
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[2];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                                else if (vertices[3] == vertices[2])
                                {
                                    tri[0] = vertices[0];
                                    tri[1] = vertices[1];
                                    tri[2] = vertices[3];
                                    game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                }
                            }
                            else
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }

                            // The restarted run is 256 pixels wide.
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(256, 0);
                            vertices[2] = block.Collision + new Vector2(256, 64);
                            vertices[3] = block.Collision + new Vector2(0, 64);
                        }
                    }
                }
                else if (block is BlockNE64)
                {
                    // A lone NE64 slope, (x,y), (x+64,y+64), (x,y+64), becomes its own chunk and
                    // no run opens.
                    if (!open)
                    {
                        vertices = new Vector2[3];
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(64, 64);
                        vertices[2] = block.Collision + new Vector2(0, 64);
                        game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                        // Back to four slots, since rectangle branches write index 3.
                        vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                    }
                    else if (open == true)
                    {
                        // Adjacent: the slope forms the run's right end, and the run is emitted
                        // and closed.
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            // Rectangular run: moving only the bottom-right by 64 turns the right
                            // side into the slope.
                            if (vertices[0].X == vertices[3].X)
                            {
                                // Example: run to (64,0) plus NE64 at (64,0) gives (0,0), (64,0),
                                // (128,64), (0,64).
                                vertices[2].X += 64;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else if (vertices[0] == vertices[1])
                            {
                                // Lone NW run: apex, this block's bottom-right and the NW
                                // bottom-left form a peak triangle.
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = block.Collision + new Vector2(64, 64);
                                tri[2] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else if (vertices[3] == vertices[2])
                            {
                                // SW-started run: moving vertices[2] out separates the equal
                                // bottom points.
                                vertices[2].X += 64;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else
                            {
                                // Other runs take the slanted end by moving their bottom-right out
                                // by 64.
                                vertices[2].X += 64;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                        }
                        else
                        {
                            // Not adjacent: the run is emitted, as a triangle if its top is
                            // collapsed, before the slope.
                            if (vertices[0] != vertices[1])
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            }
                            else
                            {
                                // Collapsed top: the repeated point is dropped.
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = vertices[2];
                                tri[2] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            }
                            // The NE64 triangle is then emitted alone.
                            vertices = new Vector2[3];
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(64, 64);
                            vertices[2] = block.Collision + new Vector2(0, 64);
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            // Four slots restored for the rectangle branches.
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            open = false;
                        }
                    }
                }
                else if (block is BlockNW64)
                {
                    // A NW64 slope opens a run with both top points at (x+64,y) and bottom points
                    // at (x+64,y+64) and (x,y+64).
                    if (!open)
                    {
                        // The repeated top point is what the closing branches test for.
                        vertices[0] = block.Collision + new Vector2(64, 0);
                        vertices[1] = block.Collision + new Vector2(64, 0);
                        vertices[2] = block.Collision + new Vector2(64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;
                    }
                    else if (open == true)
                    {
                        // The open run is emitted first without an adjacency test; a run with no
                        // collapsed side goes out as four points.
                        if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                        {
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[0] == vertices[1])
                        {
                            // Collapsed top: three distinct points.
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[2];
                            tri[2] = vertices[3];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[3] == vertices[2])
                        {
                            // Collapsed bottom: both top points and the shared bottom.
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[1];
                            tri[2] = vertices[2];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }

                        // The NW slope opens the new run, which stays open.
                        vertices[0] = block.Collision + new Vector2(64, 0);
                        vertices[1] = block.Collision + new Vector2(64, 0);
                        vertices[2] = block.Collision + new Vector2(64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;
                    }
                }
                else if (block is BlockSE64)
                {
                    // A lone SE64 slope, (x,y), (x+64,y), (x,y+64), becomes its own chunk and no
                    // run opens.
                    if (!open)
                    {
                        vertices = new Vector2[3];
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(64, 0);
                        vertices[2] = block.Collision + new Vector2(0, 64);
                        game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                        // Four slots again before any branch writes index 3.
                        vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                    }
                    else if (open == true)
                    {
                        // Adjacent: the top is extended over this block and the run is emitted and
                        // closed.
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            // Rectangular run: only the top-right moves, giving an inward slope.
                            if (vertices[0].X == vertices[3].X)
                            {
                                // Example: run to (128,0) plus SE64 at (128,0) gives (0,0),
                                // (192,0), (128,64), (0,64).
                                vertices[1].X += 64;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else if (vertices[0] == vertices[1])
                            {
                                // Lone NW run: four points, the NW apex, this block's top-right
                                // and the NW bottom corners.
                                Vector2[] tri = new Vector2[4];
                                tri[0] = vertices[0];
                                tri[1] = block.Collision + new Vector2(64, 0);
                                tri[2] = vertices[2];
                                tri[3] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                tri = new Vector2[3];
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else if (vertices[3] == vertices[2])
                            {
                                // SW-started run: its top-left, this block's top-right and the
                                // shared bottom point form a triangle.
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = block.Collision + new Vector2(64, 0);
                                tri[2] = vertices[2];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else
                            {
                                // Other runs move their top-right out by 64 before emission.
                                vertices[1].X += 64;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                        }
                        else
                        {
                            // Not adjacent: the run is emitted according to its shape first.
                            if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if (vertices[0] == vertices[1])
                            {
                                // Collapsed top: three distinct points.
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = vertices[2];
                                tri[2] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if (vertices[3] == vertices[2])
                            {
                                // Collapsed bottom: both top points and the shared bottom.
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = vertices[1];
                                tri[2] = vertices[2];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }

                            // The SE64 triangle itself then becomes a separate chunk.
                            vertices = new Vector2[3];
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(64, 0);
                            vertices[2] = block.Collision + new Vector2(0, 64);
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                    }
                }
                else if (block is BlockSW64)
                {
                    // A SW64 slope opens a run from its top corners and its bottom-right given
                    // twice; new Vector2(64) is (64, 64).
                    if (!open)
                    {
                        vertices = new Vector2[4];
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(64, 0);
                        vertices[2] = block.Collision + new Vector2(64);
                        vertices[3] = block.Collision + new Vector2(64);
                        open = true;
                    }
                    else
                    {
                        // Any open run is emitted first, whatever its position relative to this
                        // block.
                        if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                        {
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[0] == vertices[1])
                        {
                            // Collapsed top: three distinct points.
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[2];
                            tri[2] = vertices[3];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[3] == vertices[2])
                        {
                            // Collapsed bottom: both top points and the shared bottom.
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[1];
                            tri[2] = vertices[2];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }

                        // The SW slope becomes the open run.
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(64, 0);
                        vertices[2] = block.Collision + new Vector2(64);
                        vertices[3] = block.Collision + new Vector2(64);
                        open = true;
                    }
                }
                else if (block is BlockNE128)
                {
                    // A lone NE128 slope, (x,y), (x+128,y+64), (x,y+64), becomes its own chunk.
                    if (!open)
                    {
                        vertices = new Vector2[3];
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(128, 64);
                        vertices[2] = block.Collision + new Vector2(0, 64);
                        game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                        vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                    }
                    else if (open == true)
                    {
                        // Adjacent: the long slope closes the run, and open goes false.
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            // Rectangular run: the bottom-right moves 128 out.
                            if (vertices[0].X == vertices[3].X)
                            {
                                // Example: run to (128,0) plus NE128 at (128,0) gives (0,0),
                                // (128,0), (256,64), (0,64).
                                vertices[2].X += 128;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else if (vertices[0] == vertices[1])
                            {
                                // Lone NW run: a wide peak triangle from the apex, this slope's
                                // end and the NW bottom-left.
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = block.Collision + new Vector2(128, 64);
                                tri[2] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else if (vertices[3] == vertices[2])
                            {
                                // Collapsed-bottom run: four points built from the run's top-left,
                                // this block's corners and the shared bottom point moved 128
                                // right.
                                Vector2[] tri = new Vector2[4];
                                tri[0] = vertices[0];
                                tri[1] = block.Collision;
                                tri[2] = vertices[2] + new Vector2(128, 0);
                                tri[3] = block.Collision + new Vector2(0, 64);
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else
                            {
                                // Other runs move their bottom-right 128 out.
                                vertices[2].X += 128;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                        }
                        else
                        {
                            // Not adjacent: emit the run by shape, then the NE128 triangle alone.
                            if (vertices[0] != vertices[1])
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            }
                            else
                            {
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = vertices[2];
                                tri[2] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            }
                            // The NE128 triangle becomes a separate chunk.
                            vertices = new Vector2[3];
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(128, 64);
                            vertices[2] = block.Collision + new Vector2(0, 64);
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                    }
                }
                else if (block is BlockNW128)
                {
                    // NW128 opens a run with both top points at (x+128,y) and bottom points at
                    // (x+128,y+64) and (x,y+64).
                    if (!open)
                    {
                        vertices[0] = block.Collision + new Vector2(128, 0);
                        vertices[1] = block.Collision + new Vector2(128, 0);
                        vertices[2] = block.Collision + new Vector2(128, 64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;
                    }
                    else if (open == true)
                    {
                        // The open run is emitted first; no adjacency test is made.
                        if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                        {
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[0] == vertices[1])
                        {
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[2];
                            tri[2] = vertices[3];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[3] == vertices[2])
                        {
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[1];
                            tri[2] = vertices[2];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }

                        // NW128 becomes the open run in its collapsed form.
                        vertices[0] = block.Collision + new Vector2(128, 0);
                        vertices[1] = block.Collision + new Vector2(128, 0);
                        vertices[2] = block.Collision + new Vector2(128, 64);
                        vertices[3] = block.Collision + new Vector2(0, 64);
                        open = true;
                    }
                }
                else if (block is BlockSE128)
                {
                    // A lone SE128 slope, (x,y), (x+128,y), (x,y+64), becomes its own chunk.
                    if (!open)
                    {
                        vertices = new Vector2[3];
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(128, 0);
                        vertices[2] = block.Collision + new Vector2(0, 64);
                        game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                        vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                    }
                    else if (open == true)
                    {
                        // Adjacent: the top is extended by 128 and the run is emitted and closed.
                        if ((block.Collision.Y == vertices[0].Y) && (block.Collision.X == vertices[1].X))
                        {
                            // Rectangular run: only the top-right moves.
                            if (vertices[0].X == vertices[3].X)
                            {
                                vertices[1].X += 128;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else if (vertices[0] == vertices[1])
                            {
                                // Lone NW run: four points, the apex, this block's top-right and
                                // the NW bottom corners.
                                Vector2[] tri = new Vector2[4];
                                tri[0] = vertices[0];
                                tri[1] = block.Collision + new Vector2(128, 0);
                                tri[2] = vertices[2];
                                tri[3] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else if (vertices[3] == vertices[2])
                            {
                                // SW-started run: top-left, this block's top-right and the shared
                                // bottom point.
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = block.Collision + new Vector2(128, 0);
                                tri[2] = vertices[2];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                            else
                            {
                                // Other runs move their top-right 128 out.
                                vertices[1].X += 128;
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                open = false;
                            }
                        }
                        else
                        {
                            // Not adjacent: the run is emitted by shape before the SE128 triangle.
                            if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                            {
                                game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if (vertices[0] == vertices[1])
                            {
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = vertices[2];
                                tri[2] = vertices[3];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }
                            else if (vertices[3] == vertices[2])
                            {
                                Vector2[] tri = new Vector2[3];
                                tri[0] = vertices[0];
                                tri[1] = vertices[1];
                                tri[2] = vertices[2];
                                game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                                vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            }

                            // The SE128 triangle becomes a separate chunk.
                            vertices = new Vector2[3];
                            vertices[0] = block.Collision;
                            vertices[1] = block.Collision + new Vector2(128, 0);
                            vertices[2] = block.Collision + new Vector2(0, 64);
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                    }
                }
                else if (block is BlockSW128)
                {
                    // SW128 opens a run with both bottom points at (x+128,y+64).
                    if (!open)
                    {
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(128, 0);
                        vertices[2] = block.Collision + new Vector2(128, 64);
                        vertices[3] = block.Collision + new Vector2(128, 64);
                        open = true;
                    }
                    else if (open == true)
                    {
                        // The open run is emitted first, whatever its position.
                        if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                        {
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[0] == vertices[1])
                        {
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[2];
                            tri[2] = vertices[3];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }
                        else if (vertices[3] == vertices[2])
                        {
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[1];
                            tri[2] = vertices[2];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                            vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                        }

                        // SW128 becomes the open run.
                        vertices[0] = block.Collision;
                        vertices[1] = block.Collision + new Vector2(128, 0);
                        vertices[2] = block.Collision + new Vector2(128, 64);
                        vertices[3] = block.Collision + new Vector2(128, 64);
                        open = true;
                    }
                }
                else if (block is BlockNE128tall)
                {
                    // Tall NE slope: any open run is emitted by shape and closed, then the 64 by
                    // 128 triangle is emitted alone.
                    if (open == true)
                    {
                        if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                        {
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                        }
                        else if (vertices[0] == vertices[1])
                        {
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[2];
                            tri[2] = vertices[3];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                        }
                        else if (vertices[3] == vertices[2])
                        {
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[1];
                            tri[2] = vertices[2];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                        }

                        // Closing here makes the next block start a fresh run.
                        open = false;
                    }

                    // Tall NE triangle: (x,y), (x+64,y+128), (x,y+128).
                    vertices = new Vector2[3];
                    vertices[0] = block.Collision;
                    vertices[1] = block.Collision + new Vector2(64, 128);
                    vertices[2] = block.Collision + new Vector2(0, 128);
                    game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                }
                else if (block is BlockNW128tall)
                {
                    // Tall NW slope: the open run is emitted and closed first.
                    if (open == true)
                    {
                        if ((vertices[0] != vertices[1]) && (vertices[3] != vertices[2]))
                        {
                            game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                        }
                        else if (vertices[0] == vertices[1])
                        {
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[2];
                            tri[2] = vertices[3];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                        }
                        else if (vertices[3] == vertices[2])
                        {
                            Vector2[] tri = new Vector2[3];
                            tri[0] = vertices[0];
                            tri[1] = vertices[1];
                            tri[2] = vertices[2];
                            game.chunkList.Add(new CollisionChunk(game, tri[0], 0.925f, tri, true));
                        }

                        // The next block will start a fresh run.
                        open = false;
                    }

                    // Tall NW triangle: (x+64,y), (x+64,y+128), (x,y+128).
                    vertices = new Vector2[3];
                    vertices[0] = block.Collision + new Vector2(64, 0);
                    vertices[1] = block.Collision + new Vector2(64, 128);
                    vertices[2] = block.Collision + new Vector2(0, 128);
                    game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                    vertices = new Vector2[4] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                }
                // On the last entry of blockList, whatever vertices holds is emitted, so a run
                // still open at the end is kept.
                if (block == game.blockList.Last())
                {
                    game.chunkList.Add(new CollisionChunk(game, vertices[0], 0.925f, vertices, true));
                }
            }
            #endregion

            // Lights are created from the file with their radius and colour.
            for (int i = 0; i < game.currentLevel.Lights.Count; i++)
            {
                game.lightList.Add(new Light(game.currentLevel.Lights[i].Position, true, game.currentLevel.Lights[i].radius, game.currentLevel.Lights[i].color, game, game.lightEffect));
            }

            // Raw PlayerStart; the (-640, -360) shift is applied at the return.
            start = game.currentLevel.PlayerStart;

            // Vines join ragdollList with fixed parameters; only the position comes from the file.
            for (int i = 0; i < game.currentLevel.Vines.Count; i++)
            {
                game.ragdollList.Add(new Vine(7, 32, game.currentLevel.Vines[i].Position, 0.8f, true, 10, game));
            }

            // Pickup strings map onto PickupType values; unknown strings add nothing.
            for (int i = 0; i < game.currentLevel.Pickups.Count; i++)
            {
                switch (game.currentLevel.Pickups[i].type)
                {
                    case "Coolant":
                        game.thePickupManager.AddPickup(PickupType.COOLANT, game.currentLevel.Pickups[i].Position);
                        break;
                    case "FireUpgrade":
                        game.thePickupManager.AddPickup(PickupType.FIRE_UPGRADE, game.currentLevel.Pickups[i].Position);
                        break;
                    case "IceUpgrade":
                        game.thePickupManager.AddPickup(PickupType.ICE_UPGRADE, game.currentLevel.Pickups[i].Position);
                        break;
                    case "LightningUpgrade":
                        game.thePickupManager.AddPickup(PickupType.LIGHTNING_UPGRADE, game.currentLevel.Pickups[i].Position);
                        break;
                    case "AcidUpgrade":
                        game.thePickupManager.AddPickup(PickupType.ACID_UPGRADE, game.currentLevel.Pickups[i].Position);
                        break;
                    case "MeatHaunch":
                        game.thePickupManager.AddPickup(PickupType.MEAT_HAUNCH, game.currentLevel.Pickups[i].Position);
                        break;
                    case "HotPepper":
                        game.thePickupManager.AddPickup(PickupType.HOT_PEPPER, game.currentLevel.Pickups[i].Position);
                        break;
                    case "Fossil":
                        game.thePickupManager.AddPickup(PickupType.FOSSIL, game.currentLevel.Pickups[i].Position);
                        break;
                }
            }

            // Enemies are cleared and rebuilt from the file with one clock-seeded Random shared by
            // all.
            game.enemyList.Clear();
            Random random = new Random();
            for (int i = 0; i < game.currentLevel.Enemies.Count; i++)
            {
                // Stationary types take their EnemyType; the later types start Attacking without
                // one; unknown names are skipped.
                if (game.currentLevel.Enemies[i].type == "Caveman")
                {
                    Caveman cave = new Caveman(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.Caveman);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "RangedCaveman")
                {
                    RangedCaveman cave = new RangedCaveman(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.RangedCaveman);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "Mutant")
                {
                    Mutant cave = new Mutant(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.Mutant);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "SkullTeam")
                {
                    SkullTeam cave = new SkullTeam(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.SkullTeam);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "FieryCaveman")
                {
                    FieryCaveman cave = new FieryCaveman(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.FieryCaveman);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "Yeti")
                {
                    Yeti cave = new Yeti(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.Yeti);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "SlowSwarm")
                {
                    SlowSwarm cave = new SlowSwarm(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.SlowSwarm);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "AttackSwarm")
                {
                    AttackSwarm cave = new AttackSwarm(game.currentLevel.Enemies[i].Position, CurrentCycle.Stationary, random, game, Enemy.EnemyType.AttackSwarm);
                    game.enemyList.Add(cave);
                }
                else if (game.currentLevel.Enemies[i].type == "Leela")
                {
                    Leela leela = new Leela(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(leela);
                }
                else if (game.currentLevel.Enemies[i].type == "Babi")
                {
                    Babi babi = new Babi(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(babi);
                }
                else if (game.currentLevel.Enemies[i].type == "ScourgeRobotron")
                {
                    ScourgeRobotron scourge = new ScourgeRobotron(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(scourge);
                }
                else if (game.currentLevel.Enemies[i].type == "Sphinctor")
                {
                    Sphinctor sphinctor = new Sphinctor(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(sphinctor);
                }
                else if (game.currentLevel.Enemies[i].type == "Parallox")
                {
                    Parallox paral = new Parallox(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(paral);
                }
                else if (game.currentLevel.Enemies[i].type == "ParalloxRight")
                {
                    ParalloxRight paral = new ParalloxRight(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(paral);
                }
                else if (game.currentLevel.Enemies[i].type == "ParalloxLeft")
                {
                    ParalloxLeft paral = new ParalloxLeft(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(paral);
                }
                else if (game.currentLevel.Enemies[i].type == "NukLuk")
                {
                    NukLuk nuk = new NukLuk(game.currentLevel.Enemies[i].Position, CurrentCycle.Attacking, random, game);
                    game.enemyList.Add(nuk);
                }
            }

            // Only the three stone box types are built.
            for (int i = 0; i < game.currentLevel.RigidBodies.Count; i++)
            {
                switch (game.currentLevel.RigidBodies[i].type)
                {
                    case "StoneBox":
                        game.rigidList.Add(new StoneBox(game.currentLevel.RigidBodies[i].Position, game));
                        break;
                    case "TallStoneBox":
                        game.rigidList.Add(new TallStoneBox(game.currentLevel.RigidBodies[i].Position, game));
                        break;
                    case "LongStoneBox":
                        game.rigidList.Add(new LongStoneBox(game.currentLevel.RigidBodies[i].Position, game));
                        break;
                }
            }

            // Checkpoint strings map onto CheckpointType values; others are skipped.
            for (int i = 0; i < game.currentLevel.Checkpoints.Count; i++)
            {
                switch (game.currentLevel.Checkpoints[i].Type)
                {
                    case "Start":
                        game.checkpointList.Add(new Checkpoint(CheckpointType.Start, game.currentLevel.Checkpoints[i].Position, game));
                        break;
                    case "Midpoint":
                        game.checkpointList.Add(new Checkpoint(CheckpointType.Midpoint, game.currentLevel.Checkpoints[i].Position, game));
                        break;
                    case "End":
                        game.checkpointList.Add(new Checkpoint(CheckpointType.End, game.currentLevel.Checkpoints[i].Position, game));
                        break;
                }
            }

            // Rope bridges join ragdollList between their start and end points.
            for (int i = 0; i < game.currentLevel.Bridges.Count; i++)
            {
                game.ragdollList.Add(new RopeBridge(game.currentLevel.Bridges[i].startPoint, game.currentLevel.Bridges[i].endPoint, 0.5f, true, 25, game));
            }

            // Unlike LoadLevel, buttonList and gateList are not cleared here; with keys starting
            // at 0 they must be empty on entry, which ClearLevel ensures through StartLevel or the
            // forEdit path above.
            int gateCount = 0;

            for (int i = 0; i < game.currentLevel.buttongateList.Count; i++)
            {
                game.buttonList.Add(gateCount, new SwitchButton(game.currentLevel.buttongateList[i].buttonPos, 0, false, gateCount, game));

                // Horizontal gates are rotated 90 degrees, others built at 0.
                if (game.currentLevel.buttongateList[i].Horizontal)
                {
                    game.gateList.Add(new Gate(game.currentLevel.buttongateList[i].gateStart, game.currentLevel.buttongateList[i].gateEnd, MathHelper.ToRadians(90), gateCount, game));
                }
                else
                {
                    game.gateList.Add(new Gate(game.currentLevel.buttongateList[i].gateStart, game.currentLevel.buttongateList[i].gateEnd, 0, gateCount, game));
                }

                gateCount++;
            }

            // Cloth length is truncated to int.
            for (int i = 0; i < game.currentLevel.Cloths.Count; i++)
            {
                game.ragdollList.Add(new Cloth(game.currentLevel.Cloths[i].Segments, (int)game.currentLevel.Cloths[i].Length, game.currentLevel.Cloths[i].Position, 0.5f, true, 25, game.currentLevel.Cloths[i].TextureName, game));
            }

            // Only "Simple" breakables are recognised.
            game.breakableList.Clear();
            for (int i = 0; i < game.currentLevel.breakableList.Count; i++)
            {
                switch (game.currentLevel.breakableList[i].Type)
                {
                    case "Simple":
                        game.breakableList.Add(new Breakable(BreakableType.Simple, game.currentLevel.breakableList[i].Position, game));
                        break;
                }
            }

            // Each overlay loads CustomArt/<Texture> and keeps the name for EditRefresh.
            for (int i = 0; i < game.currentLevel.CustomArtList.Count; i++)
            {
                game.customArtList.Add(new CustomArtOverlay(game.currentLevel.CustomArtList[i].Position, game.currentLevel.CustomArtList[i].Rotation, game.currentLevel.CustomArtList[i].Scaling, game.currentLevel.CustomArtList[i].Layer, game.Content.Load<Texture2D>("CustomArt/" + game.currentLevel.CustomArtList[i].Texture), game.currentLevel.CustomArtList[i].Texture, game));
            }

            // The last Start checkpoint in list order becomes lastCheckpoint; with none, the old
            // value stays.
            for (int i = 0; i < game.checkpointList.Count; i++)
            {
                if (game.checkpointList[i].Type == CheckpointType.Start)
                {
                    game.lastCheckpoint = game.checkpointList[i];
                }
            }

            // Editor only: the paint grid is rebuilt from the file's regions and excavations.
            if (forEdit)
            {
                game.groundOrigin1 = game.currentLevel.groundOrigin1 * 64;
                game.groundOrigin2 = game.currentLevel.groundOrigin2 * 64;

                game.groundEnd1 = game.currentLevel.groundEnd1 * 64;
                game.groundEnd2 = game.currentLevel.groundEnd2 * 64;
                // All cells begin White.
                for (int i = 0; i < game.groundEdit.GetLength(0); i++)
                {
                    for (int j = 0; j < game.groundEdit.GetLength(1); j++)
                    {
                        game.groundEdit[i, j] = Color.White;
                    }
                }
                // Regions are painted Black over tile ranges, origin inclusive and end exclusive;
                // they must fit inside Dimensions.
                for (int i = (int)game.currentLevel.groundOrigin2.X; i < game.currentLevel.groundEnd2.X; i++)
                {
                    for (int j = (int)game.currentLevel.groundOrigin2.Y; j < game.currentLevel.groundEnd2.Y; j++)
                    {
                        game.groundEdit[i, j] = Color.Black;
                    }
                }
                for (int i = (int)game.currentLevel.groundOrigin1.X; i < game.currentLevel.groundEnd1.X; i++)
                {
                    for (int j = (int)game.currentLevel.groundOrigin1.Y; j < game.currentLevel.groundEnd1.Y; j++)
                    {
                        game.groundEdit[i, j] = Color.Black;
                    }
                }

                // List 1 excavations are painted Gray as one-row runs of Width cells from column
                // X/64 on row Y/64.
                foreach (Rectangle rect in game.currentLevel.excavatorList1)
                {
                    game.excavatorList1.Add(rect);
                    for (int i = 0; i < rect.Width; i++)
                    {
                        game.groundEdit[rect.X / 64 + i, rect.Y / 64] = Color.Gray;
                    }
                }
                // List 2 excavations are painted White in the same layout.
                foreach (Rectangle rect in game.currentLevel.excavatorList2)
                {
                    game.excavatorList2.Add(rect);
                    for (int i = 0; i < rect.Width; i++)
                    {
                        game.groundEdit[rect.X / 64 + i, rect.Y / 64] = Color.White;
                    }
                }
            }
            // PlayerStart shifted by (-640, -360), the offset StartLevel negates into worldRef.
            return start + new Vector2(-640, -360);
        }

        /// <summary>
        /// Rebuilds one editor layer chosen by a character key. 'g' recomputes the ground regions
        /// and excavation runs from groundEdit, '*' writes the live art overlays back into
        /// currentLevel, 'd' and 'v' recreate death, sand and water blocks from currentLevel, and
        /// 'q' or 'z' recreate overlays from currentLevel. Any other key does nothing. 'g' needs
        /// the grid made by a forEdit load.
        /// </summary>
        public void EditRefresh(char layer)
        {
            Vector2 edit = Vector2.Zero;
            Color color = new Color(255, 255, 255, 255);
            switch (layer)
            {
                //terrain
                case 'g':
                    // Bounds start inverted, origins at float.MaxValue and ends at zero, so the
                    // first matching cell sets both sides through Min and Max.
                    game.groundOrigin1 = new Vector2(float.MaxValue, float.MaxValue);
                    game.groundEnd1 = Vector2.Zero;

                    game.groundOrigin2 = new Vector2(float.MaxValue, float.MaxValue);
                    game.groundEnd2 = Vector2.Zero;   

                    edit = Vector2.Zero;
                    // Every cell of the grid is visited, column by column.
                    for (int x = 0; x < game.groundEdit.GetLength(0); x++)
                    {
                        for (int y = 0; y < game.groundEdit.GetLength(1); y++)
                        {
                            edit = new Vector2(x, y);
                            color = game.groundEdit[x, y];
                            // Alpha is forced to 255 before comparing, so a cell whose alpha
                            // differs still matches its named colour.
                            color.A = 255;
                            // Gray cells grow region 1's bounding box and Black cells region 2's,
                            // in pixels, with the end one tile past the last cell. Example: Gray
                            // cells at (3,5) and (6,5) give origin1 (192, 320) and end1 (448,
                            // 384).
                            if (color == Color.Gray)
                            {
                                game.groundOrigin1.X = Math.Min(game.groundOrigin1.X, edit.X * 64);
                                game.groundOrigin1.Y = Math.Min(game.groundOrigin1.Y, edit.Y * 64);

                                game.groundEnd1.X = Math.Max(game.groundEnd1.X, (edit.X + 1) * 64);
                                game.groundEnd1.Y = Math.Max(game.groundEnd1.Y, (edit.Y + 1) * 64);
                            }
                            if (color == Color.Black)
                            {
                                game.groundOrigin2.X = Math.Min(game.groundOrigin2.X, edit.X * 64);
                                game.groundOrigin2.Y = Math.Min(game.groundOrigin2.Y, edit.Y * 64);

                                game.groundEnd2.X = Math.Max(game.groundEnd2.X, (edit.X + 1) * 64);
                                game.groundEnd2.Y = Math.Max(game.groundEnd2.Y, (edit.Y + 1) * 64);                                                      
                            }
                            
                        }
                    }
                    // A region with no painted cells would keep float.MaxValue as its origin; it
                    // is reset to zero, and with its end still zero the region is empty.
                    if (game.groundOrigin1.X == float.MaxValue && 
                        game.groundOrigin1.Y == float.MaxValue)
                    {
                        game.groundOrigin1 = Vector2.Zero;
                    }
                    if (game.groundOrigin2.X == float.MaxValue &&
                        game.groundOrigin2.Y == float.MaxValue)
                    {
                        game.groundOrigin2 = Vector2.Zero;
                    }

                    //excavator list refresh
                    edit = Vector2.Zero;
                    // The excavation lists are rebuilt from scratch on every refresh.
                    game.excavatorList1.Clear();
                    game.excavatorList2.Clear();
                    
                    // setup tracks an open Gray run in rect1 and open an open White run in rect2;
                    // the two are independent, since a cell has one colour.
                    bool setup = false;
                    bool open = false;
                    Rectangle rect1 = new Rectangle();
                    Rectangle rect2 = new Rectangle();

                    //parse by row, so iterate up rows with Y and move through the Xs
                    for (int y = 0; y < game.groundEdit.GetLength(1); y++)
                    {
                        // Scanning x inside y visits each row left to right, so every run found
                        // lies within one row.
                        for (int x = 0; x < game.groundEdit.GetLength(0); x++)
                        {
                            edit = new Vector2(x, y);
                            color = game.groundEdit[x, y];
                            color.A = 255;

                            //if grey, section with legs
                            if ((edit.X >= game.groundOrigin1.X / 64 && edit.Y >= game.groundOrigin1.Y / 64) ||
                                (edit.X >= game.groundOrigin2.X / 64 && edit.Y >= game.groundOrigin2.Y / 64))
                            {
                                // A cell counts only when it passes both tests: at or beyond the
                                // top-left of region 1 or region 2, and before the bottom-right of
                                // region 1 or region 2, in tile units. Cells failing either test
                                // neither extend nor close a run.
                                if ((edit.X < game.groundEnd1.X / 64 && edit.Y < game.groundEnd1.Y / 64) ||
                                (edit.X < game.groundEnd2.X / 64 && edit.Y < game.groundEnd2.Y / 64))
                                {
                                    if (color == Color.Gray)
                                    {
                                        // The first Gray cell starts a run with X and Y in pixels,
                                        // Width 1 counting tiles, and Height 1.
                                        if (!setup)
                                        {
                                            //minimum width is 1
                                            rect1 = new Rectangle((int)edit.X * 64, (int)edit.Y * 64, 1, 1);
                                            setup = true;
                                        }
                                        else if ((edit.X * 64) == (rect1.X + rect1.Width * 64) && 
                                                 (edit.Y) == (rect1.Y / 64))
                                        {
                                            // Contiguity: the cell must sit exactly one tile past
                                            // the run's right end on the same row. Example: a run
                                            // at (256, 640) with Width 2 ends at 256 + 2 * 64 =
                                            // 384, so cell (6,10) at 384 widens it to 3.
                                            rect1.Width += 1;
                                        }
                                        else
                                        {
                                            // A Gray cell that does not continue the run, as at
                                            // the start of the next row, stores the run and starts
                                            // a new one at this cell.
                                            game.excavatorList1.Add(rect1);
                                            rect1 = new Rectangle((int)edit.X * 64, (int)edit.Y * 64, 1, 1);
                                        }
                                    }
                                    else if(setup)
                                    {
                                        // Any in-range cell that is not Gray ends the open Gray
                                        // run.
                                        game.excavatorList1.Add(rect1);
                                        setup = false;
                                    }
                                    
                                }
                            }

                            //if white, section with feet
                            if ((edit.X >= game.groundOrigin1.X / 64 && edit.Y >= game.groundOrigin1.Y / 64) ||
                                (edit.X >= game.groundOrigin2.X / 64 && edit.Y >= game.groundOrigin2.Y / 64))
                            {
                                if ((edit.X < game.groundEnd1.X / 64 && edit.Y < game.groundEnd1.Y / 64) ||
                                (edit.X < game.groundEnd2.X / 64 && edit.Y < game.groundEnd2.Y / 64))
                                {
                                    // White cells inside the regions form the second set of runs,
                                    // with the same layout and rules as the Gray ones.
                                    if (color == Color.White)
                                    {
                                        // The first White cell starts a run one tile wide.
                                        if (!open)
                                        {
                                            //minimum width is 1
                                            rect2 = new Rectangle((int)edit.X * 64, (int)edit.Y * 64, 1, 1);
                                            open = true;
                                        }
                                        else if ((edit.X * 64) == (rect2.X + rect2.Width * 64) &&
                                                 (edit.Y) == (rect2.Y / 64))
                                        {
                                            // The run grows when the cell sits exactly one tile
                                            // past its right end on the same row.
                                            rect2.Width += 1;
                                        }
                                        else
                                        {
                                            // A non-contiguous White cell stores the current run
                                            // and starts another.
                                            game.excavatorList2.Add(rect2);
                                            rect2 = new Rectangle((int)edit.X * 64, (int)edit.Y * 64, 1, 1);
                                            
                                        }
                                    }
                                    else if (open)
                                    {
                                        // Any in-range non-White cell ends the open White run.
                                        game.excavatorList2.Add(rect2);
                                        open = false;
                                    }
                                }
                            }
                            
                        }
                    }
                    // A run still open when the scan ends is kept too.
                    if (setup) game.excavatorList1.Add(rect1);
                    if (open) game.excavatorList2.Add(rect2);
                    break;
                //customart
                case '*':
                    // '*' copies each live overlay into a new CustomArtInfo, truncating its
                    // position to whole pixels. Any exception during the copy is swallowed, and
                    // the level's list then holds only the overlays copied before it.
                    try
                    {
                        // The level's list is emptied first, so afterwards it mirrors
                        // customArtList rather than adding to it.
                        game.currentLevel.CustomArtList.Clear();
                        foreach (CustomArtOverlay overlay in game.customArtList)
                        {
                            game.currentLevel.CustomArtList.Add(new CustomArtInfo((int)overlay.Position.X, (int)overlay.Position.Y, overlay.Rotation, overlay.Scale, overlay.Layer, overlay.textureName));
                        }
                    }
                    catch
                    {
                    }
                    break;
                // Death blocks are recreated from currentLevel.DeathBlocks, so the editor must
                // update that list before calling.
                case 'd':
                    game.deathBlockList.Clear();
                    for (int i = 0; i < game.currentLevel.DeathBlocks.Count; i++)
                    {
                        game.deathBlockList.Add(new DeathBlock(game, new Vector2(game.currentLevel.DeathBlocks[i].X, game.currentLevel.DeathBlocks[i].Y)));
                    }
                    break;
                // Sand and water blocks are both rebuilt from the level lists, with the same false
                // argument the loaders use.
                case 'v':
                    game.sandBlockList.Clear();
                    game.waterBlockList.Clear();
                    for (int i = 0; i < game.currentLevel.SandBlocks.Count; i++)
                    {
                        game.sandBlockList.Add(new SandBlock(game, new Vector2(game.currentLevel.SandBlocks[i].X, game.currentLevel.SandBlocks[i].Y), false));
                    }
                    for (int i = 0; i < game.currentLevel.WaterBlocks.Count; i++)
                    {
                        game.waterBlockList.Add(new WaterBlock(game, new Vector2(game.currentLevel.WaterBlocks[i].X, game.currentLevel.WaterBlocks[i].Y), false));
                    }
                    break;
                // Overlays are rebuilt from currentLevel, the reverse direction of '*', reloading
                // each texture from CustomArt/ by name.
                case 'q':
                case 'z':
                    game.customArtList.Clear();
                    foreach (CustomArtInfo info in game.currentLevel.CustomArtList)
                    {
                        game.customArtList.Add(new CustomArtOverlay(info.Position, info.Rotation, info.Scaling, info.Layer, game.Content.Load<Texture2D>("CustomArt/" + info.Texture), info.Texture, game));
                    }
                    break;
            }
        }

        //kill everything in this level
        public void ClearLevel()
        {
            // Empties every object list the loaders fill, plus gibs and projectiles, and zeroes
            // the fossil, kill and death counters. The player, currentLevel, art textures, music
            // and ground bounds are left as they are.
            game.chunkList.Clear();
            game.blockList.Clear();
            game.lightList.Clear();
            game.thePickupManager.Clear();
            game.enemyList.Clear();
            game.excavatorList1.Clear();
            game.excavatorList2.Clear();
            game.ragdollList.Clear();
            game.rigidList.Clear();
            game.checkpointList.Clear();
            game.customArtList.Clear();
            game.blockerList.Clear();
            game.gibList.Clear();
            game.projectileList.Clear();
            game.buttonList.Clear();
	        game.gateList.Clear();
            game.breakableList.Clear();
            game.waterBlockList.Clear();
            game.sandBlockList.Clear();
            game.deathBlockList.Clear();

            // The counters are reset here, so StartLevel begins each level with fossils, kills and
            // deaths at zero.
            game.fossilDisplay = 0;

            game.killCount = 0;
            game.deathCount = 0;
        }

        /// <summary>
        /// Copies the width by height block of pixels starting at (x, y) in texture into a new
        /// texture of that size; x and y are truncated to int. Example: (64.7, 0, 32, 32) reads
        /// 1024 colours from the rectangle at (64, 0). texture is passed by ref but never
        /// reassigned.
        /// </summary>
        public Texture2D FromTexture(float x, float y, int width, int height, ref Texture2D texture)
        {
            // The buffer holds exactly width * height colours, the count GetData is asked to fill.
            colorData = new Color[width * height];
            derived = new Texture2D(game.GraphicsDevice, width, height);
            texture.GetData<Color>(0, new Rectangle((int)x, (int)y, width, height), colorData, 0, width * height);
            // The new texture takes the copied pixels in row order, matching the rectangle read
            // above.
            derived.SetData<Color>(colorData);
            return derived;

        }
    }
}
