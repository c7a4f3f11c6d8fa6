using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    /// <summary>
    /// Light Contains variables relating to Lights in our world. 
    /// This includes calculations for shadows
    /// </summary>
    public class Light
    {
        #region Variable Declarations
        /// <summary>
        /// A 2D light source. It creates shadow quads for blocks and can test whether its circle is
        /// on screen.
        /// </summary>
        private Vector2 location;
        private VertexPositionColor[] shadowVerts;

        private bool hasAttenuation;
        private int radius;

        DinoSplode game;
        public Color Color;

        private BasicEffect drawEffect;

        /// <summary>
        /// Declared but never assigned in this class.
        /// </summary>
        private bool[] facings;
        #endregion

        public Vector2 Location
        {
            get { return location; }
            set { location = value; }
        }
        public int Radius
        {
            get { return radius; }
            set { radius = value; }
        }
        public bool HasAttenuation
        {
            get { return hasAttenuation; }
            set { hasAttenuation = value; }
        }

        Vector2 normal = new Vector2();
        Vector2 edgeCenter = new Vector2();
        Vector2 startBoundary = Vector2.Zero;
        Vector2 endBoundary = Vector2.Zero;

        #region Constructors
        /// <summary>
        /// Constructor Method
        /// </summary>
        /// <param name="position">Position of the light source</param>
        /// <param name="hasAttenuation">Does the light source have light falloff?</param>
        /// <param name="radius">Radius of the light source</param>
        /// <param name="color">Light source color</param>
        public Light(Vector2 position, bool hasAttenuation, int radius, Color color, DinoSplode game, BasicEffect effect)
        {
            this.location = position;
            shadowVerts = new VertexPositionColor[4];
            this.game = game;

            this.HasAttenuation = hasAttenuation;
            this.Color = color;
            // Without attenuation the radius is forced to 0, so IsVisible then tests only the
            // center point and DrawLight places every vertex at the center.
            if (hasAttenuation)
                this.Radius = radius;
            else
                this.Radius = 0;

            this.drawEffect = effect;

            drawEffect.World = Matrix.Identity;
        }
        #endregion




       
        /// <summary>
        /// Builds a downward shadow quad under one block and copies it into the first inactive
        /// pooled Shadow. When every Shadow is active, nothing is written.
        /// </summary>
        public void Calculate(Vector2[] blockCollision, Vector2 worldRef)
        {
            // For a four-corner block, the top edge is used when corner 0 is left of corner 3 and
            // corner 1 is right of corner 2. Otherwise the bottom corners 2 and 3 are used. Other
            // corner counts use corners 1 and 2.
            if (blockCollision.Length == 4)
            {
                if (blockCollision[0].X <= blockCollision[3].X && blockCollision[1].X >= blockCollision[2].X)
                {
                    // Each boundary is widened by 2 pixels on its side so that neighbouring
                    // shadows overlap instead of leaving a seam.
                    endBoundary = (blockCollision[1] + new Vector2(2, 0));
                    startBoundary = (blockCollision[0] - new Vector2(2, 0));
                }
                else
                {
                    endBoundary = (blockCollision[2] + new Vector2(2, 0));
                    startBoundary = (blockCollision[3] - new Vector2(2, 0));
                }
            }
            else
            {
                endBoundary = (blockCollision[1] + new Vector2(2, 0));
                startBoundary = (blockCollision[2] - new Vector2(2, 0));
            }
            // The block corners are in world space; adding worldRef turns them into screen space.
            endBoundary.X += worldRef.X; endBoundary.Y += worldRef.Y;
            startBoundary.X += worldRef.X; startBoundary.Y += worldRef.Y;

            // Both branches write the same vertices, so the 300 threshold has no effect on the
            // result.
            if (blockCollision[0].Y >= 300f)
            {
                shadowVerts[0].Position.X = startBoundary.X;
                shadowVerts[0].Position.Y = startBoundary.Y;
                shadowVerts[0].Color = Color.Black;

                shadowVerts[1].Position.X = endBoundary.X;
                shadowVerts[1].Position.Y = endBoundary.Y;
                shadowVerts[1].Color = Color.Black;

                shadowVerts[2].Position.X = startBoundary.X;
                // A 60000-pixel drop pushes the bottom of the quad far below any screen, so the
                // shadow reads as endless.
                shadowVerts[2].Position.Y = 60000 + startBoundary.Y;
                shadowVerts[2].Color = Color.Black;

                shadowVerts[3].Position.X = endBoundary.X;
                shadowVerts[3].Position.Y = 60000 + endBoundary.Y;
                shadowVerts[3].Color = Color.Black;
            }
            else
            {
                shadowVerts[0].Position.X = startBoundary.X;
                shadowVerts[0].Position.Y = startBoundary.Y;
                shadowVerts[0].Color = Color.Black;

                shadowVerts[1].Position.X = endBoundary.X;
                shadowVerts[1].Position.Y = endBoundary.Y;
                shadowVerts[1].Color = Color.Black;

                shadowVerts[2].Position.X = startBoundary.X;
                shadowVerts[2].Position.Y = 60000f + startBoundary.Y;
                shadowVerts[2].Color = Color.Black;

                shadowVerts[3].Position.X = endBoundary.X;
                shadowVerts[3].Position.Y = 60000f + endBoundary.Y;
                shadowVerts[3].Color = Color.Black;
            }

            for (int i = 0; i < game.shadowList.Count; i++)
            {
                if (game.shadowList[i].active == false)
                {
                    //Shadows
                    game.shadowList[i].active = true;
                    // Vertices are copied into the shadow's existing Area array in the order
                    // top-left, top-right, bottom-left, bottom-right.
                    game.shadowList[i].Area[0] = shadowVerts[0];
                    game.shadowList[i].Area[1] = shadowVerts[1];
                    game.shadowList[i].Area[2] = shadowVerts[2];
                    game.shadowList[i].Area[3] = shadowVerts[3];
                    break;
                }
            }
        }

        /// <summary>
        /// This Draws the Light on the renderTarget2D in the DinoSplode GAME CLASS
        /// Call IsVisible() first to determine if its NOT first! 
        /// Omitting this will cause huge drops in framerate.
        /// </summary>
        public void DrawLight()
        {
            // Builds a 32-point circle around the light in screen space after applying the
            // effect's pass. The vertices are built but not submitted to the device here.
            int pass = 0;
            int circleAccuracy = 32;
            game.GraphicsDevice.SetRenderTarget(game.renderTarget);
            drawEffect.CurrentTechnique.Passes[0].Apply();

            VertexPositionColor[] lightVerts = new VertexPositionColor[circleAccuracy];

            // The step is 2π/32. The loop counts the 32 points, so float rounding of i cannot add a
            // 33rd one past the end of the array.
            for (float i = 0; pass < circleAccuracy; i += (float)(Math.PI * 2/ circleAccuracy))
            {
                lightVerts[pass] = new VertexPositionColor(new Vector3((radius * (float)Math.Cos(i)) + (location.X + game.worldRef.X), (radius * (float)Math.Sin(i)) + (location.Y + game.worldRef.Y), 0), Color.White);
                pass++;
            }

            // Puts rendering back on the back buffer.
            game.GraphicsDevice.SetRenderTarget(null);
        }

        /// <summary>
        /// Returns whether the light is within the game's bounds and should be drawn.
        /// </summary>
        public bool IsVisible()
        {
            
            // Checks whether the light's bounding box overlaps a 1280x720 screen.
            if (location.X + radius + game.worldRef.X > 0 &&
                location.X - radius + game.worldRef.X < DinoSplode.SCREEN_WIDTH &&
                location.Y + radius + game.worldRef.Y > 0 &&
                location.Y - radius + game.worldRef.Y < DinoSplode.SCREEN_HEIGHT)
                return true;
            return false;
        }
    }
}
