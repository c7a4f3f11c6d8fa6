/*
 * Gathers helpers for the partial game class: polygon collision, controller rumble, blur weights,
 * level and savegame files, and floating score text. They share state through fields of that
 * class. CheckCollision maps outlines into one frame through worldRef, which XMLto2DArray sets
 * from the level's player start and CameraShake jitters. CheckCollision also reuses shared scratch
 * fields, so two calls must never run at the same time. Vibration, shake and score text count down
 * in calls, not seconds: a starter sets a timer and the matching update method must run once per
 * frame. File work opens a container on device, which must be selected first, for example by
 * GetStorageDevice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Xna.Framework.Storage;
using XMLTypes;
using System.Threading;
using System.Linq.Expressions;

namespace SplodeFramework
{
    public partial class DinoSplode : Game
    {
        //checks our bounding boxes for collision, performs SAT algorithm to determine overlap distance and axis.
        public CollisionInfo CheckCollision(Vector2[] collision1, Vector2[] collision2, float friction, bool IsPlayer)
        {
            // Projects both outlines onto candidate axes and returns the axis of least penetration
            // with its overlap. collision1 is always shifted by worldRef. The returned Axis points
            // from shape 1 toward shape 2. On a miss, Axis and Overlap are both zero.
            //used in the collision calculations, gets wiped any time collisions are checked!
            edge = Vector2.Zero;
            axis = Vector2.Zero;
            vert = Vector2.Zero;
            overlapAxis = Vector2.Zero;
            // minOverlap becomes the returned Overlap. On a hit it is zero or negative, because it
            // holds the gap between the projection ranges rather than a positive depth.
            minOverlap = 0;
            //if both collision arrays have 4 members and the X-values pair off correctly then this collision is a rectangle, no need to use the more complex SAT algorithm.
            if(collision1.Count()==4 && collision2.Count()==4 && collision1[0].X==collision1[3].X && collision1[1].X==collision1[2].X && collision2[0].X == collision2[3].X && collision2[1].X == collision2[2].X)
            {
                //for each axis.
                for (int i = 0; i < 2; i++)
                {
                    
                    // Each axis starts with a fresh projection range. The k == 0 branches below
                    // replace these zeros, so the zeros never bound the result.
                    min1 = 0;
                    min2 = 0;
                    max1 = 0;
                    max2 = 0;
                    // Only the two world axes are tested here, (0,1) and then (1,0). The test
                    // above compares only X values, vertex 0 with 3 and 1 with 2, so shapes whose
                    // left and right sides are vertical take this path.
                    if (i == 0)
                    {
                        axis.X = 0;
                        axis.Y = 1;
                    }
                    else
                    {
                        axis.X = 1;
                        axis.Y = 0;
                    }
                    // Only vertices 0 to 2 are projected. For a box with its corners in order,
                    // those three already hold both X extremes and both Y extremes, so vertex 3
                    // would add nothing.
                    for(int k=0;k<3;k++)
                    {
                        // Adding worldRef moves shape 1 from its stored world position into the
                        // frame in which shape 2 is compared.
                        vert.X = collision1[k].X + worldRef.X;
                        vert.Y = collision1[k].Y + worldRef.Y;
                        if (k == 0)
                        {
                            max1 = Vector2.Dot(vert, axis);
                            min1 = Vector2.Dot(vert, axis);
                        }
                        else
                        {
                            max1 = Math.Max(Vector2.Dot(vert, axis), max1);
                            min1 = Math.Min(Vector2.Dot(vert, axis), min1);
                        }
                    }
                    for (int k = 0; k < 3; k++)
                    {
                        // For player tests shape 2 is used as given. While the camera is locked,
                        // it is instead offset by cameraLockedPosition minus (640, 360), the same
                        // point that XMLto2DArray maps the player start to.
                        if (IsPlayer)
                        {
                            if (!thePlayer.cameraLocked)
                            {
                                vert.X = collision2[k].X;
                                vert.Y = collision2[k].Y;
                            }
                            else
                            {
                                vert.X = collision2[k].X + thePlayer.cameraLockedPosition.X - 640;
                                vert.Y = collision2[k].Y + thePlayer.cameraLockedPosition.Y - 360;
                            }
                        }
                        else
                        {
                            // Non-player shapes get the same worldRef shift as shape 1, so for
                            // them the shift cancels and only their relative positions matter.
                            vert.X = collision2[k].X + worldRef.X;
                            vert.Y = collision2[k].Y + worldRef.Y;
                        }
                        if (k == 0)
                        {
                            max2 = Vector2.Dot(vert, axis);
                            min2 = Vector2.Dot(vert, axis);
                        }
                        else
                        {
                            max2 = Math.Max(Vector2.Dot(vert, axis), max2);
                            min2 = Math.Min(Vector2.Dot(vert, axis), min2);
                        }
                    }
                    // The shape whose projection starts lower is treated as lying on the near
                    // side. min2 - max1, or min1 - max2 in the other branch, is then the gap
                    // between the two ranges. A positive gap means the shapes are apart, zero
                    // means they touch, and a negative gap is the penetration depth as a negative
                    // number.
                    if (min1 < min2)
                    {
                        // On the first axis the running best is seeded with that axis' own gap, so
                        // the comparison below always has a value to beat.
                        if (i == 0)
                        {
                            minOverlap = min2 - max1;
                            overlapAxis.X = axis.X;
                            overlapAxis.Y = axis.Y;
                        }
                        //if the minimum overlap in the axis is 0, then we don't have a collision, no point in continuing
                        if (min2 - max1 > 0)
                        {
                            tempCollisionInfo.Axis.X = 0;
                            tempCollisionInfo.Axis.Y = 0;
                            tempCollisionInfo.Overlap = 0;
                            return tempCollisionInfo;
                        }
                        
                        // Gaps that reach this test are zero or negative, so the larger one is the
                        // shallower penetration; keeping the maximum picks the smallest push.
                        // Example with worldRef zero, shape 1 at (0,0)-(64,64) and shape 2 at
                        // (50,10)-(114,74): axis (0,1) gives 10 - 64 = -54 and seeds the value.
                        // Axis (1,0) gives 50 - 64 = -14, which is larger, so the method returns
                        // axis (1,0) with overlap -14.
                        if (min2 - max1 > minOverlap)
                        {
                            minOverlap = min2 - max1;
                            overlapAxis.X = axis.X;
                            overlapAxis.Y = axis.Y;
                        }
                    }
                    else
                    {
                        if (i == 0)
                        {
                            minOverlap = min1 - max2;
                            // Here shape 2 starts lower, so the axis is negated. That keeps the
                            // stored axis pointing from shape 1 toward shape 2 in this branch as
                            // well.
                            overlapAxis.X = -axis.X;
                            overlapAxis.Y = -axis.Y;
                        }
                        if (min1 - max2 > 0)
                        {
                            tempCollisionInfo.Axis.X = 0;
                            tempCollisionInfo.Axis.Y = 0;
                            tempCollisionInfo.Overlap = 0;
                            return tempCollisionInfo;
                        }
                        if (min1 - max2 > minOverlap)
                        {
                            minOverlap = min1 - max2;
                            overlapAxis.X = -axis.X;
                            overlapAxis.Y = -axis.Y;
                        }
                    }
                    
                }
            }
            //if they don't pair off, compute the separating axis algorithm
            else
            {
                // One candidate axis is taken per edge. Indices below collision1.Length walk the
                // edges of shape 1 and the rest walk shape 2. Each polygon's last vertex joins
                // back to its first, so a triangle and a quad give 3 + 4 = 7 axes.
                for (int i = 0; i < collision1.Length + collision2.Length; i++)
                {
                    max1 = 0;
                    min1 = 0;
                    max2 = 0;
                    min2 = 0;
                    if (i < collision1.Length)
                    {
                        if (i < collision1.Length - 1)
                        {
                            edge = (collision1[i] - collision1[i + 1]);
                        }

                        else
                        {
                            edge = (collision1[i] - collision1[0]);
                        }
                    }
                    else
                    {
                        // i - collision1.Length is the vertex index within shape 2. Its last
                        // vertex wraps to collision2[0] in the else branch.
                        if (i - collision1.Length < collision2.Length - 1)

                        {
                            edge = (collision2[i - collision1.Length] - collision2[i - collision1.Length + 1]);
                        }
                        else
                        {
                            edge = (collision2[i - collision1.Length] - collision2[0]);
                        }
                    }
                    // Turning the edge by 90 degrees gives its normal. Edges are taken from the
                    // unshifted vertices because moving a shape does not change the direction of
                    // its edges.
                    axis.X = -edge.Y;
                    axis.Y = edge.X;
                    // Normalizing makes every projection a distance in world units, so overlaps on
                    // different axes can be compared. Two equal consecutive vertices give a
                    // zero-length edge, which normalizes to NaN components.
                    axis.Normalize();
                    // Unlike the box path, every vertex is projected, since a general polygon's
                    // extremes can lie at any corner. The k == 0 branch seeds the range, and the
                    // Max and Min that follow leave it unchanged on that pass.
                    for (int k = 0; k < collision1.Length; k++)
                    {
                        vert.X = collision1[k].X + worldRef.X;
                        vert.Y = collision1[k].Y + worldRef.Y;
                        if (k == 0)
                        {
                            max1 = Vector2.Dot(vert, axis);
                            min1 = Vector2.Dot(vert, axis);
                        }
                        max1 = Math.Max(Vector2.Dot(vert, axis), max1);
                        min1 = Math.Min(Vector2.Dot(vert, axis), min1);
                    }
                    // Shape 2 is placed exactly as in the box path, including the locked-camera
                    // offset for player tests.
                    for (int k = 0; k < collision2.Length; k++)
                    {
                        if (IsPlayer)
                        {
                            if (!thePlayer.cameraLocked)
                            {
                                vert.X = collision2[k].X;
                                vert.Y = collision2[k].Y;
                            }
                            else
                            {
                                vert.X = collision2[k].X + thePlayer.cameraLockedPosition.X - 640;
                                vert.Y = collision2[k].Y + thePlayer.cameraLockedPosition.Y - 360;
                            }
                        }
                        else
                        {
                            vert.X = collision2[k].X + worldRef.X;
                            vert.Y = collision2[k].Y + worldRef.Y;
                        }
                        if (k == 0)
                        {
                            max2 = Vector2.Dot(vert, axis);
                            min2 = Vector2.Dot(vert, axis);
                        }
                        max2 = Math.Max(Vector2.Dot(vert, axis), max2);
                        min2 = Math.Min(Vector2.Dot(vert, axis), min2);
                    }
                    //if the min of #1 is less than #2, we're picking the amount of overlap on #2.
                    if (min1 < min2)
                    {
                        // The ranking matches the box path: seed on the first axis, stop on any
                        // positive gap, otherwise keep the largest gap that is not positive.
                        if (i == 0)
                        {
                            minOverlap = min2 - max1;
                            overlapAxis.X = axis.X;
                            overlapAxis.Y = axis.Y;
                        }
                        //if the minimum overlap in the axis is 0, then we don't have a collision, no point in continuing
                        if (min2 - max1 > 0)
                        {
                            tempCollisionInfo.Axis.X = 0;
                            tempCollisionInfo.Axis.Y = 0;
                            tempCollisionInfo.Overlap = 0;
                            return tempCollisionInfo;
                        }
                        //if overlap is less than the current minimum overlap, it's time to replace the value
                        if (min2 - max1 > minOverlap)
                        {
                            minOverlap = min2 - max1;
                            overlapAxis.X = axis.X;
                            overlapAxis.Y = axis.Y;
                        }
                    }
                    else
                    {
                        if (i == 0)
                        {
                            minOverlap = min1 - max2;
                            overlapAxis.X = -axis.X;
                            overlapAxis.Y = -axis.Y;
                        }
                        if (min1 - max2 > 0)
                        {
                            tempCollisionInfo.Axis.X = 0;
                            tempCollisionInfo.Axis.Y = 0;
                            tempCollisionInfo.Overlap = 0;
                            return tempCollisionInfo;
                        }
                        if (min1 - max2 > minOverlap)
                        {
                            minOverlap = min1 - max2;
                            overlapAxis.X = -axis.X;
                            overlapAxis.Y = -axis.Y;
                        }
                    }
                }
            }
            // Reaching this point means no axis showed a gap, so the shapes touch or overlap. Axis
            // is the direction of least penetration, and friction is passed through to the caller
            // unchanged.
            tempCollisionInfo.Axis.X = overlapAxis.X;
            tempCollisionInfo.Axis.Y = overlapAxis.Y;
            tempCollisionInfo.Overlap = minOverlap;
            tempCollisionInfo.Friction = friction;
            return tempCollisionInfo;
        }
        //easy little vibration function
        public void TimedVibration(int time, float lowMotor, float highMotor)
        {
            // When useVibration is false the call does nothing, and a timer already running is
            // left as it was.
            if (!useVibration)
                return;

            // time is counted in UpdateVibration calls and must be positive. UpdateVibration
            // returns early on a timer at or below zero, so it would never switch these motors
            // off.
            vibTimer = time;
            // Both motor strengths go straight to GamePad.SetVibration for the pad in
            // controllerIndex, which expects values from 0 to 1.
            GamePad.SetVibration(controllerIndex, lowMotor, highMotor);
        }

        public void UpdateVibration()
        {
            // An idle timer returns at once, so the motors are not reset on every frame.
            if (vibTimer <= 0)
            {
                return;
            }
            // Example: after TimedVibration(3, ...), the third call brings the timer to 0 and
            // switches both motors off.
            vibTimer -= 1;
            if (vibTimer <= 0)
            {
                vibTimer = 0;
                GamePad.SetVibration(controllerIndex, 0, 0);
            }
        }
        //for the blur effect - needs sample weights and sample offsets
        public void SetBlurEffectParameters(float dx, float dy)
        {
            // Look up the sample weight and offset effect parameters.
            EffectParameter weightsParameter, offsetsParameter;

            // These names must match the parameter names declared in the blur effect. The length
            // of the SampleWeights array then sets how many taps are built.
            weightsParameter = blurEffect.Parameters["SampleWeights"];
            offsetsParameter = blurEffect.Parameters["SampleOffsets"];

            // Look up how many samples our gaussian blur effect supports.
            int sampleCount = weightsParameter.Elements.Count;

            // Create temporary arrays for computing our filter settings.
            float[] sampleWeights = new float[sampleCount];
            Vector2[] sampleOffsets = new Vector2[sampleCount];

            // The first sample always has a zero offset.
            sampleWeights[0] = ComputeGaussian(0);
            // Tap 0 reads the centre texel itself with no offset and takes the peak weight.
            sampleOffsets[0] = new Vector2(0);

            // Maintain a sum of all the weighting values.
            float totalWeights = sampleWeights[0];

            // Add pairs of additional sample taps, positioned
            // along a line in both directions from the center.
            for (int i = 0; i < sampleCount / 2; i++)
            {
                // Store weights for the positive and negative taps.
                float weight = ComputeGaussian(i + 1);

                // Taps are stored in pairs: the odd index holds the positive side and the
                // following even index the negative side. sampleCount must be odd. With 15, the
                // loop runs i = 0 to 6 and fills indices 1 to 14. With 16, it would reach i = 7
                // and write index 16, past the end.
                sampleWeights[i * 2 + 1] = weight;
                sampleWeights[i * 2 + 2] = weight;

                // Each pair adds its weight twice because both taps use it.
                totalWeights += weight * 2;

                // To get the maximum amount of blurring from a limited number of
                // pixel shader samples, we take advantage of the bilinear filtering
                // hardware inside the texture fetch unit. If we position our texture
                // coordinates exactly halfway between two texels, the filtering unit
                // will average them for us, giving two samples for the price of one.
                // This allows us to step in units of two texels per sample, rather
                // than just one at a time. The 1.5 offset kicks things off by
                // positioning us nicely in between two texels.
                float sampleOffset = i * 2 + 1.5f;

                // (dx, dy) is multiplied by the tap distance, so it sets both the blur direction
                // and the size of one step. Example: i = 2 gives 2 * 2 + 1.5 = 5.5, so taps 5 and
                // 6 sit at plus and minus 5.5 * (dx, dy).
                Vector2 delta = new Vector2(dx, dy) * sampleOffset;

                // Store texture coordinate offsets for the positive and negative taps.
                sampleOffsets[i * 2 + 1] = delta;
                sampleOffsets[i * 2 + 2] = -delta;
            }

            // Normalize the list of sample weightings, so they will always sum to one.
            for (int i = 0; i < sampleWeights.Length; i++)
            {
                // Dividing by the running total makes the weights sum to one, so the blur keeps
                // the image's overall brightness. It also cancels the constant factor that
                // ComputeGaussian applies to every sample.
                sampleWeights[i] /= totalWeights;
            }

            // Tell the effect about our new filter settings.
            weightsParameter.SetValue(sampleWeights);
            offsetsParameter.SetValue(sampleOffsets);
        }

        /// <summary>
        /// Evaluates a single point on the gaussian falloff curve.
        /// Used for setting up the blur filter weightings.
        /// </summary>
        public float ComputeGaussian(float n)
        {
            // theta acts as the spread in the exponent (2 * theta * theta = 200), so the curve
            // falls off slowly. At n = 7 the value is still exp(-49 / 200), about 0.78 of the
            // centre value.
            float theta = 10f;


                // The leading factor is the same for every n and is divided out when
                // SetBlurEffectParameters normalizes the weights. Only the exponential shapes the
                // blur.
                return (float)((1.0 / Math.Sqrt(2 * Math.PI * theta)) *
                               Math.Exp(-(n * n) / (2 * theta * theta)));

        }
        #region unused
        /// <summary>
        /// slow way of creating our collision map - have to process an entire texture2d, storing off each color into a 2D array
        /// </summary>
        /// <param name="texture"></param>
        /// <returns></returns>
        public Color[,] TextureTo2DArray(Texture2D texture)
        {
            // Holds one Color per pixel, which GetData fills row after row.
            Color[] colors1D = new Color[texture.Width * texture.Height];

            //data from the texture is stored in Colors1D
            //data is transfered here in a 1 - Dimensional Array
            //have to take take into acount data  is  laid out in rows

            texture.GetData(colors1D);

            // The result is indexed [x, y], so the column comes first, unlike the row-ordered
            // source array.
            Color[,] colors2D = new Color[texture.Width, texture.Height];

            for (int x = 0; x < texture.Width; x++)
                for (int y = 0; y < texture.Height; y++){
                    // In row order, pixel (x, y) sits at x + y * width. Example: in a 4-wide
                    // texture, (1, 2) is at 1 + 2 * 4 = 9.
                    colors2D[x, y] = colors1D[x + y * texture.Width];}

            return colors2D;
        }
        #endregion unused
        //creates a level and writes it to the hard drive!
        public bool CreateLevel(string name, int x, int y, ArtSet _artSet, int precipDensity)
        {
            // Each character that debugFont cannot draw is replaced with an underscore, so the
            // name can be shown with that font and keeps its length. Example: if the font had no
            // '?', "my?level" would become "my_level".
            for(int i=0;i<name.Length;i++)
            {
                if (!debugFont.Characters.Contains(name[i]))
                {
                    // Remove followed by Insert swaps one character in place, so the string length
                    // and the loop index stay aligned.
                    name = name.Remove(i, 1);
                    name = name.Insert(i, "_");
                }
            }
            Level newLevel = new Level();

            // The art set is stored as its enum name. XMLto2DArray matches that text against
            // "arctic", "generic" and "mountain" when it loads the level.
            newLevel.ArtSet = _artSet.ToString();
            newLevel.Name = name;
            // The new level starts with only its size, weather density, a zero player start, fixed
            // IDs and music names. Entity lists are not filled here; XMLto2DArray replaces any
            // that load as null with empty lists.
            newLevel.Dimensions = new Vector2(x, y);
            newLevel.PrecipitationDensity = precipDensity;
            newLevel.PlayerStart = Vector2.Zero;
            newLevel.levelID = 999;
            newLevel.worldID = 999;
            newLevel.musicIntro = "ArcticIntro";
            newLevel.musicLoop = "ArcticLoop";
            try
            {
                // Every file in this class lives in the same "SplodeFramework" container on
                // device, so a device must already be selected.
                using (StorageContainer container = device.OpenContainer("SplodeFramework"))
                {
                    if (!Directory.Exists(Path.Combine(container.Path,"UserLevels")))
                    {
                        Directory.CreateDirectory(Path.Combine(container.Path,"UserLevels"));
                    }

                    // File.Create replaces an existing level of the same sanitized name without
                    // asking.
                    FileStream FileLevel = File.Create(container.Path+"/UserLevels/" + name + ".xml");
                    XmlSerializer serializer = new XmlSerializer(typeof(Level));
                    serializer.Serialize(FileLevel, newLevel);
                    FileLevel.Close();
                }
                // These editor-state changes run only after the file has been written. Any
                // exception skips them, and the method returns false.
                newGameState = GameState.Editor;
                editChanged = true;
                currentEdit = name;
                return true;
            }
            catch (Exception e)
            {
                // The failure is only traced; the caller learns of it through the false return.
                System.Diagnostics.Trace.WriteLine(e.Message);
                return false;
            }

        }


        /// <summary>
        /// function used to convert our XML Level into a 2D array of blocks
        /// </summary>
        /// <param name="filename"></param>
        public void XMLto2DArray(string filename)
        {

            // There is no try/catch here. A missing device or file, or XML that does not fit
            // Level, throws to the caller before any runtime list is cleared.
            using (StorageContainer container = device.OpenContainer("SplodeFramework"))
            {
                // filename is given without folder or extension. UserLevels/ and .xml are added
                // here to match where CreateLevel writes.
                string path = Path.Combine(container.Path,"UserLevels/"+filename+".xml");

                using FileStream FileLevel = File.Open(path, FileMode.Open, FileAccess.Read);

                XmlSerializer serializer = new XmlSerializer(typeof(Level));

                // currentLevel is replaced first, and the runtime lists below are then cleared and
                // rebuilt from it.
                currentLevel = (Level)serializer.Deserialize(FileLevel);

                FileLevel.Close();
            }



            // Every runtime entity list is emptied so nothing from the previous level remains. Of
            // these lists, this method refills only blocks, blockers and the death, sand and water
            // blocks.
            blockList.Clear();
            lightList.Clear();
            ragdollList.Clear();
            rigidList.Clear();
            checkpointList.Clear();
            thePickupManager.pickupList.Clear();
            enemyList.Clear();
            customArtList.Clear();
            blockerList.Clear();
            breakableList.Clear();
            deathBlockList.Clear();
            waterBlockList.Clear();
            sandBlockList.Clear();
            #region null entity lists - if the null checks get removed all levels will need to be re-saved
            // required because without it if a level is empty of a certain asset it will crash when trying to create assets from that list
            if (currentLevel.excavatorList1 == null)
            {
                // A list replaced with an empty one acts like a level with none of that entity, so
                // the loops that read it run zero times.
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
                currentLevel.buttongateList = new List<XMLTypes.ButtonGateInfo>();
            }
            if (currentLevel.breakableList == null)
            {
                currentLevel.breakableList = new List<XMLTypes.BreakableInfo>();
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
            #endregion
            // Sets the world offset so the level's PlayerStart lands on (640, 360), where the new
            // Player is created below. Example: PlayerStart (1000, 200) gives worldRef (-360,
            // 160), and 1000 - 360, 200 + 160 is (640, 360).
            worldRef = -currentLevel.PlayerStart + new Vector2(640, 360);
            #region instance level entities
            // Blocks are built by matching the stored Type string exactly. A type not listed here
            // is skipped without error.
            for (int i = 0; i < currentLevel.Blocks.Count; i++)
            {
                if (currentLevel.Blocks[i].Type == "Block64")
                {
                    blockList.Add(new Block64(this, currentLevel.Blocks[i].Position, true, true));
                }
                else if (currentLevel.Blocks[i].Type == "Block128")
                {
                    blockList.Add(new Block128(this, currentLevel.Blocks[i].Position, true, true));
                }
                else if (currentLevel.Blocks[i].Type == "Block192")
                {
                    blockList.Add(new Block192(this, currentLevel.Blocks[i].Position, true, true));
                }
                else if (currentLevel.Blocks[i].Type == "Block256")
                {
                    blockList.Add(new Block256(this, currentLevel.Blocks[i].Position, true, true));
                }
                else if (currentLevel.Blocks[i].Type == "BlockNE64")
                {
                    blockList.Add(new BlockNE64(this, currentLevel.Blocks[i].Position, true, true));
                }
                else if (currentLevel.Blocks[i].Type == "BlockNW64")
                {
                    blockList.Add(new BlockNW64(this, currentLevel.Blocks[i].Position, true, true));
                }
                else if (currentLevel.Blocks[i].Type == "BlockSE64")
                {
                    blockList.Add(new BlockSE64(this, currentLevel.Blocks[i].Position, true, true));
                }
                else if (currentLevel.Blocks[i].Type == "BlockSW64")
                {
                    blockList.Add(new BlockSW64(this, currentLevel.Blocks[i].Position, true, true));
                }
                else if (currentLevel.Blocks[i].Type == "BlockNE128")
                {
                    blockList.Add(new BlockNE128(this, currentLevel.Blocks[i].Position, true, true));
                }
                else if (currentLevel.Blocks[i].Type == "BlockNW128")
                {
                    blockList.Add(new BlockNW128(this, currentLevel.Blocks[i].Position, true, true));
                }
                else if (currentLevel.Blocks[i].Type == "BlockSE128")
                {
                    blockList.Add(new BlockSE128(this, currentLevel.Blocks[i].Position, true, true));
                }
                else if (currentLevel.Blocks[i].Type == "BlockSW128")
                {
                    blockList.Add(new BlockSW128(this, currentLevel.Blocks[i].Position, true, true));
                }
                else if (currentLevel.Blocks[i].Type == "BlockNE128tall")
                {
                    blockList.Add(new BlockNE128tall(this, currentLevel.Blocks[i].Position, true, true));
                }
                else if (currentLevel.Blocks[i].Type == "BlockNW128tall")
                {
                    blockList.Add(new BlockNW128tall(this, currentLevel.Blocks[i].Position, true, true));
                }
                else if (currentLevel.Blocks[i].Type == "Boundary")
                {
                    // Boundary entries become BottomBounds, whose constructor takes only the
                    // position.
                    blockList.Add(new BottomBounds(this, currentLevel.Blocks[i].Position));
                }
                

            }
            #endregion

            #region instance special blocks
            // Blockers, death, sand and water blocks each have their own list in the level file
            // and their own runtime list.
            for (int i = 0; i < currentLevel.blockerList.Count; i++)
            {
                blockerList.Add(new RigidBlocker(this, currentLevel.blockerList[i].Position));
            }
            for (int i = 0; i < currentLevel.DeathBlocks.Count; i++)
            {
                deathBlockList.Add(new DeathBlock(this, currentLevel.DeathBlocks[i]));
            }
            for (int i = 0; i < currentLevel.SandBlocks.Count; i++)
            {
                sandBlockList.Add(new SandBlock(this, currentLevel.SandBlocks[i],false));
            }
            for (int i = 0; i < currentLevel.WaterBlocks.Count; i++)
            {
                waterBlockList.Add(new WaterBlock(this, currentLevel.WaterBlocks[i],false));
            }
            #endregion
            //reload ground images
            switch (currentLevel.ArtSet)
            {
                // Each case runs the same steps for one ArtSet member: load ground and sky, create
                // a new Player and sun, then load every environment texture from
                // Environment/<set>/<set>_<name>.
                case "arctic":
                    theGround.LoadGround(ArtSet.arctic.ToString());
                    theSky.LoadSky(ArtSet.arctic.ToString());
                    // The Player and sun are created again on every load, replacing the objects
                    // from the previous level.
                    thePlayer = new Player(new Vector2(640, 360), this);
                    theSun = new Light(new Vector2(640, -10000), false, 0, new Color(255, 255, 255), this, lightEffect);
                    grass64 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_grassWave");
                     // In every art set, the sand64 field is loaded from the _lava64 asset.
                     sand64 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_lava64");
                   water64 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_water64");
                    block64 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_block64");
                    block64 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_block64");
                    block128 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_block128");
                    block192 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_block192");
                    block256 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_block256");
                  
                    NEslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_NEslope64");
                    NWslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_NWslope64");
                    SEslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_SEslope64");
                    SWslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_SWslope64");
                    NEslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_NEslope128");
                    NWslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_NWslope128");
                    SEslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_SEslope128");
                    SWslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_SWslope128");
                    NEslope128tall = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_NEslope128tall");
                    NWslope128tall = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_NWslope128tall");
                    stoneBox = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_stoneBox");
                    tallstoneBox = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_tallstoneBox");
                    longstoneBox = Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_longstoneBox");
                    bridgeSection= Content.Load<Texture2D>("Environment/" + ArtSet.arctic.ToString() + "/" + ArtSet.arctic.ToString() + "_section");
                    break;
                case "generic":
                    theGround.LoadGround(ArtSet.generic.ToString());
                    theSky.LoadSky(ArtSet.generic.ToString());
                    thePlayer = new Player(new Vector2(640, 360), this);
                    theSun = new Light(new Vector2(640, -10000), false, 0, new Color(255, 255, 255), this, lightEffect);
                    grass64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_grassWave");
                    sand64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_lava64");
                    water64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_water64");
                    block64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_block64");
                    block128 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_block128");
                    block192 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_block192");
                    block256 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_block256");

                    NEslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_NEslope64");
                    NWslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_NWslope64");
                    SEslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_SEslope64");
                    SWslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_SWslope64");
                    NEslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_NEslope128");
                    NWslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_NWslope128");
                    SEslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_SEslope128");
                    SWslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_SWslope128");
                    NEslope128tall = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_NEslope128tall");
                    NWslope128tall = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_NWslope128tall");
                    stoneBox = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_stoneBox");
                    tallstoneBox = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_tallstoneBox");
                    longstoneBox = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_longstoneBox");
                    bridgeSection = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_section");
                    break;
                case "mountain":
                    theGround.LoadGround(ArtSet.mountain.ToString());
                    theSky.LoadSky(ArtSet.mountain.ToString());
                    thePlayer = new Player(new Vector2(640, 360), this);
                    theSun = new Light(new Vector2(640, -10000), false, 0, new Color(255, 255, 255), this, lightEffect);
                    grass64 = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_grassWave");
                    sand64 = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_lava64");
                    water64 = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_water64");
                    block64 = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_block64");
                    block128 = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_block128");
                    block192 = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_block192");
                    block256 = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_block256");

                    NEslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_NEslope64");
                    NWslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_NWslope64");
                    SEslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_SEslope64");
                    SWslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_SWslope64");
                    NEslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_NEslope128");
                    NWslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_NWslope128");
                    SEslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_SEslope128");
                    SWslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_SWslope128");
                    NEslope128tall = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_NEslope128tall");
                    NWslope128tall = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_NWslope128tall");
                    stoneBox = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_stoneBox");
                    tallstoneBox = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_tallstoneBox");
                    longstoneBox = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_longstoneBox");
                    bridgeSection = Content.Load<Texture2D>("Environment/" + ArtSet.mountain.ToString() + "/" + ArtSet.mountain.ToString() + "_section");
                    break;
                // Any other value, including a null ArtSet string, falls back to the generic
                // assets.
                default:
                    theGround.LoadGround(ArtSet.generic.ToString());
                    theSky.LoadSky(ArtSet.generic.ToString());
                    thePlayer = new Player(new Vector2(640, 360), this);
                    theSun = new Light(new Vector2(640, -10000), false, 0, new Color(255, 255, 255), this, lightEffect);
                    grass64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_grassWave");
                    sand64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_lava64");
                    water64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_water64");
                    block64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_block64");
                    block128 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_block128");
                    block192 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_block192");
                    block256 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_block256");

                    NEslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_NEslope64");
                    NWslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_NWslope64");
                    SEslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_SEslope64");
                    SWslope64 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_SWslope64");
                    NEslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_NEslope128");
                    NWslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_NWslope128");
                    SEslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_SEslope128");
                    SWslope128 = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_SWslope128");
                    NEslope128tall = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_NEslope128tall");
                    NWslope128tall = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_NWslope128tall");
                    stoneBox = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_stoneBox");
                    tallstoneBox = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_tallstoneBox");
                    longstoneBox = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_longstoneBox");
                    bridgeSection = Content.Load<Texture2D>("Environment/" + ArtSet.generic.ToString() + "/" + ArtSet.generic.ToString() + "_section");
                    break;
            }
        }

        /// <summary>
        /// Returns null and leaves device untouched while the Guide is already showing. Otherwise
        /// it blocks the calling thread until a device is chosen, stores it in device and clears
        /// mainMenu.
        /// </summary>
        public StorageDevice GetStorageDevice()
        {
            // If the selector UI is up, don't bring it up again 
            // (we'll get called later when it's closed) 
            if (Guide.IsVisible)
                return null;

            // Prompt the user to select a storage device 
            KeyboardFinished = Guide.BeginShowStorageDeviceSelector(null, null);

            // Wait until they're done 
            do { } while (!KeyboardFinished.IsCompleted);

            // See what they selected 
            device = Guide.EndShowStorageDeviceSelector(KeyboardFinished);
            mainMenu = null;
            // And, return it 

            return device;
        }
        /// <summary>
        /// for camera shake effects, call each frame
        /// </summary>
        /// <param name="magnitude"></param>
        public void CameraShake(float magnitude)
        {
            // shakeTimer counts calls. Each call made while it is positive moves worldRef by a
            // random amount in [-magnitude, magnitude) on each axis and uses up one step. Example:
            // NextDouble 0.75 with magnitude 4 gives (1.5 - 1) * 4 = 2.
            if (shakeTimer > 0)
            {
                // The offsets are added to worldRef and not undone here, so successive shakes add
                // up on the world offset.
                worldRef.X+= ((float)random.NextDouble() * 2.0f - 1.0f) * magnitude ;
                worldRef.Y += ((float)random.NextDouble() * 2.0f - 1.0f) * magnitude ;
                shakeTimer--;
            }
        }
        //reset all menus in game.
        public void ResetMenus()
        {
            // Dropping every menu reference lets each menu be created fresh next time. tempButtons
            // is cleared rather than replaced, so it must already exist.
            startScreen = null;
            mainMenu = null;
            continueMenu = null;
            optionsMenu = null;
            levelloadMenu = null;
            editselectMenu = null;
            mBox = null;
            betweenLevelMenu = null;
            tempButtons.Clear();
        }

        //draw loading screen
        public void DrawLoading()
        {
            // Draws and presents one frame of the spinner directly, outside the normal Draw call,
            // on the game thread that owns the graphics device.
            float rotation = 0;
            // Nothing is drawn or presented unless loading is set.
            if (loading)
            {
                GraphicsDevice.Clear(Color.White);

                SpriteBatch.Begin();
                // rotation is always 0, so every call draws the spinner at the same angle, centred
                // on (640, 360) through the (192, 192) origin. The background is drawn later in
                // the same deferred batch, so it lands on top and the spinner shows only through
                // its transparent parts.
                SpriteBatch.Draw(loader, new Vector2(640, 360), null, Color.White, rotation, new Vector2(192, 192), 1, SpriteEffects.None, 0);
                SpriteBatch.Draw(background, Vector2.Zero, Color.White);
                SpriteBatch.End();
                // Present shows the frame at once; without it the cleared and drawn buffer would
                // not reach the screen.
                GraphicsDevice.Present();
            }
        }


        //level complete text and floaty thing
        public void ActivateArcadePoint(Vector2 pos, int points)
        {
                // Finds the smallest Timer across all slots, active or not. Timers count down from
                // 100, so the active slot with the smallest value is the one closest to expiring.
                int oldestTime=int.MaxValue;
                for (int i = 0; i < arcadePoints.Length; i++)
                {
                    oldestTime = Math.Min(oldestTime, arcadePoints[i].Timer);
                }
                // The first slot that is inactive or holds that smallest timer is reused. Example:
                // active timers [30, 80, 55] give 30, so slot 0 is overwritten. Slots [40 active,
                // 0 inactive] give 0, so slot 1 is used. An empty array does nothing.
                for (int i = 0; i < arcadePoints.Length; i++)
                {
                    if (arcadePoints[i].Timer == oldestTime || !arcadePoints[i].Active)
                    {
                        arcadePoints[i].Active = true;
                        arcadePoints[i].Points = points;
                        // The text is scattered randomly by -50 to 49 units on each axis around
                        // pos, so several awards at one spot do not stack exactly. pos must be a
                        // world position, because drawing adds worldRef to it.
                        arcadePoints[i].Position = pos + new Vector2(random.Next(0, 100) - 50, random.Next(0, 100) - 50);
                        // 100 is the lifetime in UpdateArcadePoints calls and also the divisor
                        // DrawArcadePoints uses for fading.
                        arcadePoints[i].Timer = 100;
                        break;
                    }



                }
            
        }

        public void UpdateArcadePoints()
        {
            // Each call ages every active point by one step and lifts it by one unit; after 100
            // calls the point turns inactive.
            for (int i = 0; i < arcadePoints.Length; i++)
            {
                if (arcadePoints[i].Active)
                {
                    arcadePoints[i].Timer--;
                    // Screen Y grows downward, so lowering Y makes the text float upward.
                    arcadePoints[i].Position.Y -= 1;
                    if (arcadePoints[i].Timer <= 0)
                    {
                        arcadePoints[i].Active = false;
                    }
                }

            }
        }

        public void UpdateExperiencePoints()
        {
        }

        /// <summary>
        /// Opens and closes its own SpriteBatch pass, so it must be called while no other Begin is
        /// open on the same batch.
        /// </summary>
        public void DrawArcadePoints()
        {
            SpriteBatch.Begin();
            for (int i = 0; i < arcadePoints.Length; i++)
            {
                if (arcadePoints[i].Active)
                {
                    // Lerp(0, 1, t) equals t, so the colour fades linearly with the timer. Timer
                    // 50 draws White at half strength, and Timer 1 is almost invisible.
                    Color drawColor = Color.White * (MathHelper.Lerp(0, 1, ((float)arcadePoints[i].Timer / 100)));

                    // Adding worldRef turns the stored world position into a screen position, so
                    // the text moves with the level and its shake.
                    SpriteBatch.DrawString(menuFont, "+"+arcadePoints[i].Points, (arcadePoints[i].Position + worldRef), drawColor);


                }
            }
            SpriteBatch.End();
        }
        public void CreateNewSavegame()
        {
            SaveGame newGame = new SaveGame();
                    try
                    {
                        // device must already be selected. A null device throws inside the try and
                        // is traced like any other failure.
                        using (StorageContainer container = device.OpenContainer("SplodeFramework"))
                        {
                            if(!Directory.Exists(container.Path + "/Savegames"))
                        {
                            Directory.CreateDirectory(container.Path+"/Savegames");
                        }
                        // FileMode.Create truncates an existing savegame.xml, so each call
                        // replaces the stored progress with the starting values below.
                        FileStream myStream = File.Open(container.Path + "/Savegames/savegame.xml", FileMode.Create, FileAccess.Write);
                        newGame.acidDamage=0;
                        newGame.currentXP=0;
                        newGame.fireDamage=0;
                        newGame.heatResistance=0;
                        newGame.iceDamage=0;
                        newGame.Level=0;
                        newGame.lightningDamage=0;
                        // The starting values are 100 max health, player level 1, world 1, level 0
                        // and 25 XP needed before levelling. All damage and resistance stats start
                        // at 0.
                        newGame.maxHealth=100;
                        newGame.playerLevel=1;
                        newGame.World=1;
                        newGame.xpBeforeLeveling=25;
                        XmlSerializer Serializer = new XmlSerializer(typeof(SaveGame));
                        Serializer.Serialize(myStream, newGame);
                        myStream.Close();
                    }
                    }
                        catch (Exception e)
                        {
                            // Errors are traced and then swallowed. The method returns nothing, so
                            // callers cannot tell whether the file was written.
                            System.Diagnostics.Trace.WriteLine("FILE COULD NOT BE OPENED");
                            System.Diagnostics.Trace.WriteLine(e.Message);
                        }
        }
    }
}
