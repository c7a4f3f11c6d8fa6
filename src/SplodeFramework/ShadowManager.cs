/*
 * Renders shadow and light geometry into the game's two render targets, then draws the shadow
 * target over the scene. ApplyShadows runs before DrawShadows. It fills game.renderTarget with
 * every active shadow quad and game.lightTarget with a soft disc for each visible light, then
 * switches back to the back buffer. Drawing a shadow clears its active flag, so shadows must be
 * marked active again each frame to appear.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class ShadowManager
    {
        #region Fields
        private DinoSplode game;
        private Texture2D shadows, lights;
        VertexDeclaration decl;
        #endregion

        #region Prerequisites
        public ShadowManager(DinoSplode game)
        {
            this.game = game;
            decl = VertexPositionColor.VertexDeclaration;
        }
        #endregion

        #region Functionality
        public void ApplyShadows()
        {
            game.GraphicsDevice.SetRenderTarget(game.renderTarget);
            // Clearing to transparent means only the shadow shapes cover the scene when the target
            // is drawn.
            game.GraphicsDevice.Clear(Color.Transparent);

            // CullNone draws the quads whatever their vertex winding.
            game.GraphicsDevice.RasterizerState = RasterizerState.CullNone;
            game.drawEffect.CurrentTechnique.Passes[0].Apply();

            for (int i = 0; i < game.shadowList.Count; i++)
            {
                if (game.shadowList[i].active == true)
                {
                    // Each shadow's Area is read as a triangle strip of two triangles, which needs
                    // four vertices.
                    game.GraphicsDevice.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.TriangleStrip, game.shadowList[i].Area, 0, 2);
                    game.shadowList[i].active = false;
                }
            }
            game.GraphicsDevice.SetRenderTarget(null);
            shadows = game.renderTarget;

            game.GraphicsDevice.SetRenderTarget(game.lightTarget);
            game.GraphicsDevice.Clear(Color.Transparent);
            // The light pass uses vertex colours only, with alpha blending, so overlapping lights
            // blend over each other.
            game.drawEffect.TextureEnabled = false;
            game.drawEffect.VertexColorEnabled = true;
            game.GraphicsDevice.BlendState = BlendState.AlphaBlend;

            // Create a light volume by drawing a circle of lights.

            for (int j = 0; j < game.lightList.Count; j++)
            {
                if (game.lightList[j].IsVisible())
                {
                    Vector2 location = game.lightList[j].Location;
                    float radius = game.lightList[j].Radius;

                    // Each light is a fan. Vertex 0 is the centre in full colour, and the rim
                    // points at the radius are the colour times 0, which is transparent, so the
                    // light fades from centre to edge.
                    int i = 1;
                    int VertexCount = 32;
                    VertexPositionColor[] VertexList;
                    VertexList = new VertexPositionColor[VertexCount + 1];
                    VertexList[0] = new VertexPositionColor(new Vector3(location.X + game.worldRef.X, location.Y + game.worldRef.Y, 0), game.lightList[j].Color);
                    // Steps of 2π/32 walk around the circle, filling rim points from index 1.
                    // worldRef shifts each point to its screen position.
                    for (float theta = 0; theta <= Math.PI * 2; theta += (float)(Math.PI * 2 / VertexCount))
                    {
                        VertexList[i] = new VertexPositionColor(
                            new Vector3(radius * (float)Math.Cos(theta) + location.X + game.worldRef.X, // x
                                        radius * (float)Math.Sin(theta) + location.Y + game.worldRef.Y, 0), //y
                            game.lightList[j].Color * 0); // color
                        i++;
                    }

                    // Reconnect last point at end of render
                    VertexList[VertexList.Length - 1] = new VertexPositionColor(new Vector3(location.X + radius + game.worldRef.X, location.Y + game.worldRef.Y, 0), game.lightList[j].Color * 0);

                    // The pass is applied again for each light so the colour-only settings made
                    // above take effect.
                    game.drawEffect.CurrentTechnique.Passes[0].Apply();

                    // Draws 31 triangles out of the fan, each the centre and two rim points.
                    VertexPositionColor[] triangles = new VertexPositionColor[(VertexCount - 1) * 3];
                    // Triangle t uses rim points t+1 and t+2, so the 31 triangles reach index 32.
                    // That last slot was set to the angle-0 point, which closes the circle.
                    for (int t = 0; t < VertexCount - 1; t++)
                    {
                        triangles[t * 3] = VertexList[0];
                        triangles[t * 3 + 1] = VertexList[t + 1];
                        triangles[t * 3 + 2] = VertexList[t + 2];
                    }
                    game.GraphicsDevice.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.TriangleList, triangles, 0, VertexCount - 1);

                }
            }

            game.GraphicsDevice.SetRenderTarget(null);
            lights = game.lightTarget;
        }

        /// <summary>
        /// Draws the shadow target in its own SpriteBatch pass. The tint multiplies its pixels,
        /// halving red and blue and scaling alpha by 0.3.
        /// </summary>
        public void DrawShadows()
        {
            game.SpriteBatch.Begin();

            // Draw the scene from the rendertargets
            game.SpriteBatch.Draw(game.renderTarget, Vector2.Zero, new Color(0.5f, 1, 0.5f, 0.3f));
            game.SpriteBatch.End();
        }
        #endregion
    }
}
