/*
 * Holds data for jointed sprite animation and draws two scrolling backdrops, a parallax sky and a
 * two-layer ground. The animation types link themselves together as they are built: an Anima adds
 * itself to its Archetype's animationList, and a Frame adds itself to its Anima's frameList. Sky
 * and Ground both read the shared game's worldRef offset each frame to scroll. Ground.LoadGround
 * must run before RenderGround, because RenderGround uses the effect it creates. RenderGround must
 * also run before DrawPrimary and DrawSecondary each frame, because those two only copy the render
 * targets it fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    /// <summary>
    /// Keeps one texture list per slot. The constructor creates numberOfListsToAdd empty lists so
    /// callers can index them straight away, and zero leaves the outer list empty. Because this is
    /// a struct holding a reference-type field, copies share the same outer list.
    /// </summary>
    public struct JointSpritePackage
    {
        public List<List<Texture2D>> listOfTextureLists;

        public JointSpritePackage(uint numberOfListsToAdd)
        {
            this.listOfTextureLists = new List<List<Texture2D>>();

            for (uint i = 0; i < numberOfListsToAdd; i++)
            {
                List<Texture2D> maxiList = new List<Texture2D>();
                listOfTextureLists.Add(maxiList);
                //maxiList is known by listOfTextureLists[i].
            }
        }
    }

    /// <summary>
    /// Holds one joint's transform within a frame. The constructor takes scale before rotation,
    /// which is the reverse of the field order, so calls must pass the arguments in that order.
    /// </summary>
    public class JointInfo
    {
        public uint id;
        public Vector2 position;
        public float rotation;
        public float scale;

        public JointInfo(uint i, Vector2 pos, float s, float rot)
        {
            id = i;

            position = pos;
            rotation = rot;
            scale = s;
        }
    }

    /// <summary>
    /// Holds one pose as one JointInfo per joint of the archetype. Being a struct, the copy stored
    /// in the parent's frameList is separate from the local value, but both copies share the same
    /// jointInfoList, so joint edits through either one are visible in the other.
    /// </summary>
    public struct Frame
    {
        private Anima parentAnimation;

        public List<JointInfo> jointInfoList;

        public Frame(Anima pA, uint numberOfJointsInArchetype)
        {
            parentAnimation = pA;

            jointInfoList = new List<JointInfo>();

            for(uint i = 0; i < numberOfJointsInArchetype; i++)
            {
                // Ids are 1-based while list indices start at 0, so with three joints, indices 0,
                // 1 and 2 hold ids 1, 2 and 3. Every joint starts at the origin with scale 1 and
                // rotation 0.
                JointInfo add = new JointInfo(i + 1, Vector2.Zero, 1, 0);
                jointInfoList.Add(add);
            }

            // This comes after every field is assigned, which a struct constructor needs before it
            // can use this. The copy added to the list therefore already holds the filled joint
            // list.
            pA.frameList.Add(this);
        }
    }

    /// <summary>
    /// Holds a named animation made of frames. A new one defaults to "unnamed", looping, at 60
    /// frames per second.
    /// </summary>
    public class Anima
    {
        private Archetype parentArchetype;

        public List<Frame> frameList;

        public string name;

        public bool isLooping;
        public int frameRate;

        public Anima(Archetype pA)
        {
            parentArchetype = pA;
            frameList = new List<Frame>();

            name = "unnamed";
            isLooping = true;
            frameRate = 60;

            // Registration happens during construction, so each new Anima appears in the
            // archetype's list once per construction. A null archetype throws here.
            parentArchetype.animationList.Add(this);
        }

        public int FrameCount { get { return frameList.Count; } }
    }

    /// <summary>
    /// Draws up to four parallax layers, each one optional, from textures found in a content
    /// folder.
    /// </summary>
    public class Sky
    {
        DinoSplode game;
        Texture2D skyTexture_front;
        Texture2D skyTexture_mid;
        Texture2D skyTexture_back;
        Texture2D skyTexture_horizon;
        Vector2 skyLocation;

        public string skyName;

        public Sky(DinoSplode game)
        {
            this.game = game;
            this.skyTexture_front = null;
            this.skyTexture_mid = null;
            this.skyTexture_back = null;
            this.skyTexture_horizon = null;

            skyName = "";
        }

        /// <summary>
        /// Replaces the current layer set with the one in Content/Sky/&lt;artSet&gt;. Every texture
        /// is nulled first, so a layer missing from the new set is not drawn from the old one.
        /// </summary>
        public void LoadSky(string artSet)
        {
            skyName = artSet;

            skyTexture_front = null;
            skyTexture_mid = null;
            skyTexture_back = null;
            skyTexture_horizon = null;

            // Lists every file in the folder as a path that still carries the "Content/" prefix
            // and the extension. The call throws if the folder does not exist.
            List<string> assets = Directory.GetFiles("Content/Sky/" + artSet).ToList();

            for (int i = 0; i < assets.Count; i++)
            {
                // Strips the 8-character "Content/" prefix and then a 4-character extension, which
                // yields a content-relative asset name. For example, "Content/Sky/A/front.xnb"
                // becomes "Sky/A/front".
                assets[i] = assets[i].Remove(0, 8);
                assets[i] = assets[i].Remove(assets[i].Length - 4, 4);

                // The keyword test runs on the whole path, including the art set name. Keywords
                // are checked in the order front, mid, back, horizon, and the first match wins. A
                // later file with the same keyword replaces an earlier one, and files matching no
                // keyword are ignored.
                if (assets[i].Contains("front"))
                {
                    skyTexture_front = game.Content.Load<Texture2D>(assets[i]);
                }
                else if (assets[i].Contains("mid"))
                {
                    skyTexture_mid = game.Content.Load<Texture2D>(assets[i]);
                }
                else if (assets[i].Contains("back"))
                {
                    skyTexture_back = game.Content.Load<Texture2D>(assets[i]);
                }
                else if (assets[i].Contains("horizon"))
                {
                    skyTexture_horizon = game.Content.Load<Texture2D>(assets[i]);
                }
            }

            skyLocation = Vector2.Zero;
        }

        /// <summary>
        /// Draws the layers from farthest to nearest, each in its own if block and all inside one
        /// sprite batch. The scroll divisors are 16, 8, 4 and 2, so nearer layers move faster as
        /// worldRef changes.
        /// </summary>
        public void Draw()
        {
            game.SpriteBatch.Begin();

            if (skyTexture_back != null)
            {
                // The C# remainder keeps the sign of the dividend, so each offset lies strictly
                // between minus and plus one screen. For example, worldRef.X = -40 gives -2.5,
                // which stays -2.5 for any screen width above 2.5.
                skyLocation.X = game.worldRef.X / 16.0f % DinoSplode.SCREEN_WIDTH;
                skyLocation.Y = game.worldRef.Y / 16.0f % DinoSplode.SCREEN_HEIGHT;

                // Copies are spaced one screen apart and drawn at scale 2, so a texture half the
                // screen's size in each direction fills its cell exactly.
                game.SpriteBatch.Draw(skyTexture_back, skyLocation, null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);

                // The four diagonal neighbours are always drawn, whatever the sign of the offset.
                game.SpriteBatch.Draw(skyTexture_back, new Vector2(skyLocation.X + DinoSplode.SCREEN_WIDTH, skyLocation.Y + DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                game.SpriteBatch.Draw(skyTexture_back, new Vector2(skyLocation.X - DinoSplode.SCREEN_WIDTH, skyLocation.Y + DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                game.SpriteBatch.Draw(skyTexture_back, new Vector2(skyLocation.X + DinoSplode.SCREEN_WIDTH, skyLocation.Y - DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                game.SpriteBatch.Draw(skyTexture_back, new Vector2(skyLocation.X - DinoSplode.SCREEN_WIDTH, skyLocation.Y - DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);

                // Only the horizontal neighbour on the side where a gap opens is drawn. At an
                // offset of exactly 0 the tile covers the screen, so no neighbour is drawn.
                if (skyLocation.X < 0)
                    game.SpriteBatch.Draw(skyTexture_back, new Vector2(skyLocation.X + DinoSplode.SCREEN_WIDTH, skyLocation.Y), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                else if (skyLocation.X > 0)
                    game.SpriteBatch.Draw(skyTexture_back, new Vector2(skyLocation.X - DinoSplode.SCREEN_WIDTH, skyLocation.Y), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);

                // The same rule as for X applies vertically: the neighbour is chosen by the sign
                // of Y, and none is drawn at 0.
                if (skyLocation.Y < 0)
                    game.SpriteBatch.Draw(skyTexture_back, new Vector2(skyLocation.X, skyLocation.Y + DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                else if (skyLocation.Y > 0)
                    game.SpriteBatch.Draw(skyTexture_back, new Vector2(skyLocation.X, skyLocation.Y - DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
            }

            if (skyTexture_horizon != null)
            {
                // The horizon repeats every 2560 pixels instead of every screen width. It is drawn
                // at scale 4, so 2560 equals one copy of a texture 640 pixels wide.
                skyLocation.X = game.worldRef.X / 8.0f % 2560.0f;
                // The layer's distance from the level horizon is one eighth of worldRef.Y's
                // distance from it. For example, with Horizon 400, worldRef.Y = 0 gives 350, and
                // worldRef.Y = 400 gives exactly 400.
                skyLocation.Y = game.currentLevel.Horizon - (game.currentLevel.Horizon - game.worldRef.Y) / 8.0f;

                // The origin is set to the texture's bottom-left corner, so the computed Y is
                // where the bottom edge of the image sits.
                game.SpriteBatch.Draw(skyTexture_horizon, skyLocation, null, Color.White, 0, new Vector2(0, skyTexture_horizon.Height), 4, SpriteEffects.None, 0);

                // A second copy is drawn one 2560-pixel period to the right of the first.
                game.SpriteBatch.Draw(skyTexture_horizon, new Vector2(skyLocation.X + 2560.0f, skyLocation.Y), null, Color.White, 0, new Vector2(0, skyTexture_horizon.Height), 4, SpriteEffects.None, 0);
            }

            if (skyTexture_mid != null)
            {
                // The middle layer scrolls at a quarter of worldRef and tiles the same way as the
                // back layer.
                skyLocation.X = game.worldRef.X / 4.0f % DinoSplode.SCREEN_WIDTH;
                skyLocation.Y = game.worldRef.Y / 4.0f % DinoSplode.SCREEN_HEIGHT;

                game.SpriteBatch.Draw(skyTexture_mid, skyLocation, null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);

                game.SpriteBatch.Draw(skyTexture_mid, new Vector2(skyLocation.X + DinoSplode.SCREEN_WIDTH, skyLocation.Y + DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                game.SpriteBatch.Draw(skyTexture_mid, new Vector2(skyLocation.X - DinoSplode.SCREEN_WIDTH, skyLocation.Y + DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                game.SpriteBatch.Draw(skyTexture_mid, new Vector2(skyLocation.X + DinoSplode.SCREEN_WIDTH, skyLocation.Y - DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                game.SpriteBatch.Draw(skyTexture_mid, new Vector2(skyLocation.X - DinoSplode.SCREEN_WIDTH, skyLocation.Y - DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);

                if (skyLocation.X < 0)
                    game.SpriteBatch.Draw(skyTexture_mid, new Vector2(skyLocation.X + DinoSplode.SCREEN_WIDTH, skyLocation.Y), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                else if (skyLocation.X > 0)
                    game.SpriteBatch.Draw(skyTexture_mid, new Vector2(skyLocation.X - DinoSplode.SCREEN_WIDTH, skyLocation.Y), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);

                if (skyLocation.Y < 0)
                    game.SpriteBatch.Draw(skyTexture_mid, new Vector2(skyLocation.X, skyLocation.Y + DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                else if (skyLocation.Y > 0)
                    game.SpriteBatch.Draw(skyTexture_mid, new Vector2(skyLocation.X, skyLocation.Y - DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
            }

            if (skyTexture_front != null)
            {
                // The front layer scrolls at half of worldRef, which makes it the fastest layer.
                skyLocation.X = game.worldRef.X / 2.0f % DinoSplode.SCREEN_WIDTH;
                skyLocation.Y = game.worldRef.Y / 2.0f % DinoSplode.SCREEN_HEIGHT;

                game.SpriteBatch.Draw(skyTexture_front, skyLocation, null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);

                game.SpriteBatch.Draw(skyTexture_front, new Vector2(skyLocation.X + DinoSplode.SCREEN_WIDTH, skyLocation.Y + DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                game.SpriteBatch.Draw(skyTexture_front, new Vector2(skyLocation.X - DinoSplode.SCREEN_WIDTH, skyLocation.Y + DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                game.SpriteBatch.Draw(skyTexture_front, new Vector2(skyLocation.X + DinoSplode.SCREEN_WIDTH, skyLocation.Y - DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                game.SpriteBatch.Draw(skyTexture_front, new Vector2(skyLocation.X - DinoSplode.SCREEN_WIDTH, skyLocation.Y - DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);

                if (skyLocation.X < 0)
                    game.SpriteBatch.Draw(skyTexture_front, new Vector2(skyLocation.X + DinoSplode.SCREEN_WIDTH, skyLocation.Y), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                else if (skyLocation.X > 0)
                    game.SpriteBatch.Draw(skyTexture_front, new Vector2(skyLocation.X - DinoSplode.SCREEN_WIDTH, skyLocation.Y), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);

                if (skyLocation.Y < 0)
                    game.SpriteBatch.Draw(skyTexture_front, new Vector2(skyLocation.X, skyLocation.Y + DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
                else if (skyLocation.Y > 0)
                    game.SpriteBatch.Draw(skyTexture_front, new Vector2(skyLocation.X, skyLocation.Y - DinoSplode.SCREEN_HEIGHT), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
            }

            // All the layers share one Begin/End pair with the default deferred sort, so later
            // draws cover earlier ones in call order.
            game.SpriteBatch.End();
        }
    }

    /// <summary>
    /// Draws two textured quads, primary and secondary, into screen-sized render targets. Excavator
    /// rectangles are written over them as transparent pixels, and DrawPrimary and DrawSecondary
    /// then put the targets on screen.
    /// </summary>
    public class Ground
    {
        DinoSplode game;

        Texture2D groundTexturePrimary;
        Texture2D groundTextureSecondary;

        RenderTarget2D groundTargetPrimary;
        RenderTarget2D groundTargetSecondary;


        Texture2D excavator;

        BasicEffect drawEffect;

        public VertexPositionTexture[] ground1;
        public VertexPositionTexture[] ground2;

        VertexDeclaration decl;

        List<int> visibleExcavators = new List<int>();

        public Ground(DinoSplode game)
        {
            this.game = game;
            decl = VertexPositionTexture.VertexDeclaration;
            // Both targets match the screen size, have no depth buffer, and are cleared to
            // transparent at the start of each pass in RenderGround.
            groundTargetPrimary = new RenderTarget2D(game.GraphicsDevice, DinoSplode.SCREEN_WIDTH, DinoSplode.SCREEN_HEIGHT, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
            groundTargetSecondary = new RenderTarget2D(game.GraphicsDevice, DinoSplode.SCREEN_WIDTH, DinoSplode.SCREEN_HEIGHT, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
        }

        /// <summary>
        /// Loads the two tile textures from Ground/&lt;name&gt;/&lt;name&gt;Tile_1 and Tile_2; for
        /// example, "rock" loads "Ground/rock/rockTile_1". The UVs are computed here from the
        /// game's groundOrigin and groundEnd values, so those must be set before this runs, and
        /// this must run again if they change.
        /// </summary>
        public void LoadGround(string filename)
        {
            groundTexturePrimary = game.Content.Load<Texture2D>("Ground/" + filename + "/" + filename + "Tile_1");
            groundTextureSecondary = game.Content.Load<Texture2D>("Ground/" + filename + "/" + filename + "Tile_2");
            excavator = game.Content.Load<Texture2D>("Environment//excavator");

            // The arrays are created anew. Their positions stay zero until RenderGround fills
            // them.
            ground1 = new VertexPositionTexture[4];
            ground2 = new VertexPositionTexture[4];

            // The effect of the previous load is released before the new one replaces it.
            if (drawEffect != null) drawEffect.Dispose();
            drawEffect = new BasicEffect(game.GraphicsDevice);
            drawEffect.TextureEnabled = true;
            drawEffect.Texture = groundTexturePrimary;
            drawEffect.VertexColorEnabled = false;
            drawEffect.LightingEnabled = false;
            drawEffect.Alpha = 1.0f;

            // Top is 0 and bottom is SCREEN_HEIGHT, so Y grows downward, matching SpriteBatch
            // pixel coordinates. With the camera at z = 5 looking at the origin, vertices at z = 0
            // sit at depth 5, inside the 1 to 50 clip range.
            Matrix projection = Matrix.CreateOrthographicOffCenter(0, DinoSplode.SCREEN_WIDTH, DinoSplode.SCREEN_HEIGHT, 0, 1.0f, 50.0f);
            Matrix view = Matrix.CreateLookAt(new Vector3(0, 0, 5), new Vector3(0, 0, 0), new Vector3(0, 1.0f, 0));

            drawEffect.World = Matrix.Identity;
            drawEffect.Projection = projection;
            drawEffect.View = view;


            drawEffect.World = Matrix.Identity;

            // Wrap addressing makes UVs above 1 repeat the tile rather than stretch it.
            game.GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

            #region Secondary
            // Each UV is the quad's size divided by 256, so the tile repeats once per 256 pixels;
            // a quad 1024 wide gets U = 4, which is four repeats. The vertex order is top-left,
            // top-right, bottom-left, bottom-right, as the two-triangle strip needs.
            ground2[0].TextureCoordinate.X = 0;
            ground2[0].TextureCoordinate.Y = 0;

            ground2[1].TextureCoordinate.X = (game.groundEnd2.X - game.groundOrigin2.X) / 256.0f;
            ground2[1].TextureCoordinate.Y = 0;

            ground2[2].TextureCoordinate.X = 0;
            ground2[2].TextureCoordinate.Y = (game.groundEnd2.Y - game.groundOrigin2.Y) / 256.0f;

            ground2[3].TextureCoordinate.X = (game.groundEnd2.X - game.groundOrigin2.X) / 256.0f;
            ground2[3].TextureCoordinate.Y = (game.groundEnd2.Y - game.groundOrigin2.Y) / 256.0f;
            #endregion

            #region Primary
            ground1[0].TextureCoordinate.X = 0;
            ground1[0].TextureCoordinate.Y = 0;

            ground1[1].TextureCoordinate.X = (game.groundEnd1.X - game.groundOrigin1.X) / 256.0f;
            ground1[1].TextureCoordinate.Y = 0;

            ground1[2].TextureCoordinate.X = 0;
            ground1[2].TextureCoordinate.Y = (game.groundEnd1.Y - game.groundOrigin1.Y) / 256.0f;

            ground1[3].TextureCoordinate.X = (game.groundEnd1.X - game.groundOrigin1.X) / 256.0f;
            ground1[3].TextureCoordinate.Y = (game.groundEnd1.Y - game.groundOrigin1.Y) / 256.0f;
            #endregion
        }

        public void RenderGround()
        {
            // visibleExcavators collects the indices of excavatorList2 entries visible this frame,
            // so the secondary pass can reuse them below.
            visibleExcavators.Clear();
            drawEffect.Texture = groundTexturePrimary;

            #region Update Vertex Positions
            // Positions are recomputed every frame as world coordinates plus the worldRef offset,
            // so the quads scroll with the world while their UVs stay fixed.
            ground1[0].Position.X = game.groundOrigin1.X + game.worldRef.X;
            ground1[0].Position.Y = game.groundOrigin1.Y + game.worldRef.Y;

            ground1[1].Position.X = game.groundEnd1.X + game.worldRef.X;
            ground1[1].Position.Y = game.groundOrigin1.Y + game.worldRef.Y;

            ground1[2].Position.X = game.groundOrigin1.X + game.worldRef.X;
            ground1[2].Position.Y = game.groundEnd1.Y + game.worldRef.Y;

            ground1[3].Position.X = game.groundEnd1.X + game.worldRef.X;
            ground1[3].Position.Y = game.groundEnd1.Y + game.worldRef.Y;

            ground2[0].Position.X = game.groundOrigin2.X + game.worldRef.X;
            ground2[0].Position.Y = game.groundOrigin2.Y + game.worldRef.Y;

            ground2[1].Position.X = game.groundEnd2.X + game.worldRef.X;
            ground2[1].Position.Y = game.groundOrigin2.Y + game.worldRef.Y;

            ground2[2].Position.X = game.groundOrigin2.X + game.worldRef.X;
            ground2[2].Position.Y = game.groundEnd2.Y + game.worldRef.Y;

            ground2[3].Position.X = game.groundEnd2.X + game.worldRef.X;
            ground2[3].Position.Y = game.groundEnd2.Y + game.worldRef.Y;
            #endregion

            #region Primary
            // The target must be set before Clear, because Clear acts on whichever target is
            // current. Pixels outside the quad stay transparent.
            game.GraphicsDevice.SetRenderTarget(groundTargetPrimary);
            game.GraphicsDevice.Clear(Color.Transparent);


            game.GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

            // Culling is turned off so both triangles draw whatever winding the Y-flipped
            // projection gives the strip.
            game.GraphicsDevice.RasterizerState = RasterizerState.CullNone;
            // Apply sends the effect's current texture and matrices to the device, so it has to
            // follow any change to drawEffect.Texture.
            drawEffect.CurrentTechnique.Passes[0].Apply();

            // Four vertices in a strip make the two triangles that form the quad.
            game.GraphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, ground1, 0, 2);

            // The target keeps the rendered quad, and the excavators are drawn over it.
            // BlendState.Opaque overwrites instead of blending, so the excavator's transparent
            // pixels become transparent ground.
            game.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque);

            // The primary layer is cut only by excavatorList2. The secondary layer below is cut by
            // excavatorList1 and also by the list2 entries found visible here.
            for (int i = 0; i < game.excavatorList2.Count; i++)
            {
                // Culling test in screen space, where Width and Height count 64-pixel cells.
                if (game.excavatorList2[i].X + game.excavatorList2[i].Width * 64 + game.worldRef.X > 0 && game.excavatorList2[i].X + game.worldRef.X < DinoSplode.SCREEN_WIDTH && game.excavatorList2[i].Y + game.worldRef.Y > -game.excavatorList2[i].Height * 64 && game.excavatorList2[i].Y + game.worldRef.Y < DinoSplode.SCREEN_HEIGHT)
                {
                    // Truncating toward zero and then taking 1 grows the rectangle by one pixel up
                    // and left. For example, a screen X of 100.7 with Width 2 gives x = 99 and
                    // width 129, covering 99 through 227.
                    game.SpriteBatch.Draw(excavator, new Rectangle((int)(game.excavatorList2[i].X + game.worldRef.X) - 1, (int)(game.excavatorList2[i].Y + game.worldRef.Y) - 1, (game.excavatorList2[i].Width * 64) + 1, (game.excavatorList2[i].Height * 64) + 1), Color.White);
                    visibleExcavators.Add(i);
                }
            }

            game.SpriteBatch.End();
            #endregion

            #region Secondary
            // The texture is swapped before Apply so the secondary pass samples the second tile.
            drawEffect.Texture = groundTextureSecondary;
            game.GraphicsDevice.SetRenderTarget(groundTargetSecondary);
            game.GraphicsDevice.Clear(Color.Transparent);


            game.GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

            game.GraphicsDevice.RasterizerState = RasterizerState.CullNone;
            drawEffect.CurrentTechnique.Passes[0].Apply();

            game.GraphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, ground2, 0, 2);

            game.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque);

            // This uses the same screen-space visibility test as the primary pass, but on
            // excavatorList1.
            for (int i = 0; i < game.excavatorList1.Count; i++)
            {
                if (game.excavatorList1[i].X + game.excavatorList1[i].Width * 64 + game.worldRef.X > 0 && game.excavatorList1[i].X + game.worldRef.X < DinoSplode.SCREEN_WIDTH && game.excavatorList1[i].Y + game.worldRef.Y > -game.excavatorList1[i].Height * 64 && game.excavatorList1[i].Y + game.worldRef.Y < DinoSplode.SCREEN_HEIGHT)
                {
                    game.SpriteBatch.Draw(excavator, new Rectangle((int)(game.excavatorList1[i].X + game.worldRef.X) - 1, (int)(game.excavatorList1[i].Y + game.worldRef.Y) - 1, (game.excavatorList1[i].Width * 64) + 1, (game.excavatorList1[i].Height * 64) + 1), Color.White);
                }
            }

            // The indices saved during the primary pass are reused without testing again. The +1
            // inside the cast moves these cuts one pixel lower: a screen Y of 50.3 gives 50 here
            // against 49 in the primary pass.
            for (int i = 0; i < visibleExcavators.Count; i++)
            {
                game.SpriteBatch.Draw(excavator, new Rectangle((int)(game.excavatorList2[visibleExcavators[i]].X + game.worldRef.X) - 1, (int)(game.excavatorList2[visibleExcavators[i]].Y + game.worldRef.Y + 1) - 1, (game.excavatorList2[visibleExcavators[i]].Width * 64) + 1, (game.excavatorList2[visibleExcavators[i]].Height * 64) + 1), Color.White);
            }

            game.SpriteBatch.End();

            // Restoring the back buffer sends later draws to the screen and frees both targets to
            // be read as textures.
            game.GraphicsDevice.SetRenderTarget(null);
            #endregion
        }

        /// <summary>
        /// Copies the primary target to the screen at the origin. The default alpha blending lets
        /// the transparent cut-outs show whatever was drawn before it.
        /// </summary>
        public void DrawPrimary()
        {
            game.SpriteBatch.Begin();
            game.SpriteBatch.Draw(groundTargetPrimary, Vector2.Zero, Color.White);
            game.SpriteBatch.End();
        }

        /// <summary>
        /// Copies the secondary target the same way. The caller decides how it is layered relative
        /// to DrawPrimary and the sky.
        /// </summary>
        public void DrawSecondary()
        {
            game.SpriteBatch.Begin();
            game.SpriteBatch.Draw(groundTargetSecondary, Vector2.Zero, Color.White);
            game.SpriteBatch.End();
        }
    }
}
