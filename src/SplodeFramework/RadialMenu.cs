using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SplodeFramework
{
    /// <summary>
    /// Draws a fading disc at screen point (640, 360) with one attack icon per segment. Update
    /// picks the attack whose icon lies nearest the stick or mouse direction.
    /// </summary>
    public class RadialMenu : GameObject
    {
        int Radius = 128;       // this specifies how large the circle will be
        int circleEdges = 32;	// higher values will result in smoother edges
        int Segments;           // how many slices of pie will the circle get split into
        ProjectileAttack[] Attacks;

        public bool Drawing;

        BasicEffect drawEffect;

        float scaleCounter;
        float selectionAngle;

        Texture2D inactiveTexture;

        VertexDeclaration decl;

        public RadialMenu(ProjectileAttack[] attacks, DinoSplode game)
            : base(game)
        {
            this.Attacks = attacks;
            this.Segments = attacks.Length;

            // Top is 0 and bottom is the back-buffer height, so vertices use pixel coordinates
            // like SpriteBatch. The camera at z 5 puts z-0 vertices inside the 1 to 50 depth
            // range.
            Matrix projectionMatrix = Matrix.CreateOrthographicOffCenter(0, game.graphics.PreferredBackBufferWidth, game.graphics.PreferredBackBufferHeight, 0, 1, 50);
            Matrix viewMatrix = Matrix.CreateLookAt(new Vector3(0, 0, 5), new Vector3(0, 0, 0), new Vector3(0, 1, 0));

            drawEffect = new BasicEffect(game.GraphicsDevice);
            drawEffect.TextureEnabled = false;
            drawEffect.VertexColorEnabled = true;
            drawEffect.LightingEnabled = false;
            drawEffect.Alpha = 1.0f;
            drawEffect.World = Matrix.Identity;
            drawEffect.Projection = projectionMatrix;
            drawEffect.View = viewMatrix;

            inactiveTexture = game.Content.Load<Texture2D>("Projectiles//attack_inactive");

            decl = VertexPositionColor.VertexDeclaration;
        }

        public override void Draw()
        {
            if (Drawing)
            {
                // Eases 10% of the remaining gap each frame: 0, 0.1, 0.19, 0.271 and so on,
                // approaching 1. Radius and alpha grow with it.
                if (scaleCounter < 1)
                    scaleCounter = MathHelper.Lerp(scaleCounter, 1, 0.1f);

                // One centre vertex plus circleEdges + 1 rim points. With 32 edges that is 34
                // vertices for 32 triangles.
                VertexPositionColor[] pointList = new VertexPositionColor[circleEdges + 2]; //this is the array that will hold the points of the circle
                pointList[0] = new VertexPositionColor(new Vector3(640, 360, 0), Color.Black * (0.9f * scaleCounter));

                for (int i = 1; i < circleEdges + 2; i++)
                {
                    float angle = (float)(i * (2 * Math.PI / (circleEdges)));		//calculate the angle between each of the triangle's points
                    float x = (float)(Radius * scaleCounter * Math.Cos(angle) + 640);		//calculate the X part of the coordinate based on the angle and radius
                    float y = (float)(Radius * scaleCounter * Math.Sin(angle) + 360);		//calculate the Y part of the coordinate based on the angle and radius
                    Vector3 temp = new Vector3(x, y, 0);				//store the coordinate in a vector3 temporarily
                    pointList[i] = new VertexPositionColor(temp, Color.Black * (0.25f * scaleCounter));
                }

                // Repeating the first rim vertex closes the fan with no gap.
                pointList[circleEdges + 1] = pointList[1];			// just mark the edge of the circle the same as its first actual edge

                // XNA 3.1's SpriteBatch left culling off; the disc's triangles are drawn either way round.
                game.GraphicsDevice.RasterizerState = RasterizerState.CullNone;
                drawEffect.CurrentTechnique.Passes[0].Apply();

                // The disc is drawn as a list of circleEdges triangles, each the centre and two
                // neighbouring rim points.
                VertexPositionColor[] triangles = new VertexPositionColor[circleEdges * 3];
                for (int t = 0; t < circleEdges; t++)
                {
                    triangles[t * 3] = pointList[0];
                    triangles[t * 3 + 1] = pointList[t + 1];
                    triangles[t * 3 + 2] = pointList[t + 2];
                }
                game.GraphicsDevice.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.TriangleList, triangles, 0, circleEdges);


                // The icons' sprite batch begins after the disc is drawn, so the icons draw over
                // the disc.
                game.SpriteBatch.Begin();
                for (int i = 0; i < Segments; i++)
                {
                    // Y uses -sin, so icons run counterclockwise on screen. With 4 attacks they
                    // sit right, top, left and bottom.
                    float angle = (float)(i * (2 * Math.PI / (Segments)));		//calculate the angle between each of the triangle's points
                    float x = (float)(Radius * scaleCounter * Math.Cos(angle) + 640);		//calculate the X part of the coordinate based on the angle and radius
                    float y = (float)(Radius * -scaleCounter * Math.Sin(angle) + 360);		//calculate the Y part of the coordinate based on the angle and radius
                    float scale = 1;
                    byte alpha = 0xc0;

                    #region Angle Calculations
                    Vector2 controllerPos = new Vector2(x - 640, y - 360);
                    controllerPos.Normalize();
                    // Draw and Update both reduce icon i to the key angle 2π − i·2π/Segments (0
                    // for i = 0), which is the same quantity selectionAngle is compared with.
                    float tempAngle = -(float)Math.Atan2(-controllerPos.Y, controllerPos.X);
                    if (tempAngle < 0)
                        tempAngle += MathHelper.ToRadians(360);
                    // Icons within 90° of the selection scale linearly from 1.5 down to 1; 45°
                    // away gives 1.25. The second test catches the wrap, so 10° against 350°
                    // counts as 20°.
                    if (MathHelper.Distance(tempAngle, selectionAngle) < MathHelper.ToRadians(90))
                        scale = MathHelper.Lerp(1.5f, 1, MathHelper.Distance(tempAngle, selectionAngle) / MathHelper.ToRadians(90));
                    else if (MathHelper.Distance(tempAngle + MathHelper.ToRadians(360), selectionAngle) < MathHelper.ToRadians(90))
                    {
                        scale = MathHelper.Lerp(1.5f, 1, MathHelper.Distance(tempAngle + MathHelper.ToRadians(360), selectionAngle) / MathHelper.ToRadians(90));
                    }

                    // Within 20° an icon is drawn at full brightness. Otherwise it uses 0xc0.
                    if (MathHelper.Distance(tempAngle, selectionAngle) < MathHelper.ToRadians(20))
                        alpha = 0xff;
                    else if (MathHelper.Distance(tempAngle + MathHelper.ToRadians(360), selectionAngle) < MathHelper.ToRadians(20))
                        alpha = 0xff;
                    #endregion

                    // Indices above currentLevel.Powers show the inactive icon. Icon alpha follows
                    // scaleCounter, so icons fade in with the disc.
                    if (i <= game.currentLevel.Powers)
                        game.SpriteBatch.Draw(Attacks[i].texture, new Vector2(x, y), null, new Color(alpha / 255f, alpha / 255f, alpha / 255f, scaleCounter), 0, new Vector2(Attacks[i].texture.Width, Attacks[i].texture.Height) / 2, scale, SpriteEffects.None, 0);
                    else if (i == 1)
                        game.SpriteBatch.Draw(inactiveTexture, new Vector2(x, y), null, new Color(alpha / 255f, alpha / 255f, alpha / 255f, scaleCounter), 0, new Vector2(inactiveTexture.Width, inactiveTexture.Height) / 2, scale, SpriteEffects.None, 0);
                    else if (i == 3)
                        game.SpriteBatch.Draw(inactiveTexture, new Vector2(x, y), null, new Color(alpha / 255f, alpha / 255f, alpha / 255f, scaleCounter), 0, new Vector2(inactiveTexture.Width, inactiveTexture.Height) / 2, scale, SpriteEffects.None, 0);
                    else
                        game.SpriteBatch.Draw(inactiveTexture, new Vector2(x, y), null, new Color(alpha / 255f, alpha / 255f, alpha / 255f, scaleCounter), 0, new Vector2(inactiveTexture.Width, inactiveTexture.Height) / 2, scale, SpriteEffects.None, 0);
                }
                game.SpriteBatch.End();
            }
            else
                scaleCounter = 0.0f;

            // Update must set Drawing every frame to keep the menu shown. Once it stops, the next
            // Draw resets scaleCounter so the next opening grows from 0 again.
            Drawing = false;
        }
        public override void Update()
        {
            Drawing = true;
            // Uses the right thumbstick, or the mouse's offset from (640, 360) when no pad is
            // connected, with Y turned up like the stick's.
            Vector2 controllerPos = new Vector2(GamePad.GetState(game.controllerIndex).ThumbSticks.Right.X, GamePad.GetState(game.controllerIndex).ThumbSticks.Right.Y);
            if (!GamePad.GetCapabilities(game.controllerIndex).IsConnected)
            {
                MouseState mouseState = Mouse.GetState();
                controllerPos = new Vector2(mouseState.X - 640, 360 - Mouse.GetState().Y);
            }
            // A zero offset normalizes to NaN. Every distance test then fails, attack 0 is chosen
            // and no icon is enlarged.
            controllerPos.Normalize();
            // Pushing the stick up gives -π/2, wrapped to 3π/2, which matches the key of the icon
            // drawn at the top.
            selectionAngle = (float)Math.Atan2(-controllerPos.Y, controllerPos.X);
            if (selectionAngle < 0)
                selectionAngle += MathHelper.ToRadians(360);
            // 1000 is larger than any difference between two angles in 0..2π.
            float smallestAngle = 1000;
            int smallestAngleRef = 0;
            for (int i = 0; i < Attacks.Count(); i++)
            {
                float angle = (float)(i * (2 * Math.PI / (Segments)));		//calculate the angle between each of the triangle's points
                float x = (float)(Radius * scaleCounter * Math.Cos(angle) + 640);		//calculate the X part of the coordinate based on the angle and radius
                float y = (float)(Radius * scaleCounter * Math.Sin(angle) + 360);		//calculate the Y part of the coordinate based on the angle and radius
                Vector2 tempAngle = new Vector2(x - 640, y - 360);
                tempAngle.Normalize();
                float nextAngle = -(float)Math.Atan2(tempAngle.Y, tempAngle.X);
                if (nextAngle < 0)
                    nextAngle += MathHelper.ToRadians(360);
                // The distance is taken round the shorter way, so 350° lies 10° from the key 0.
                float distance = Math.Min(MathHelper.Distance(selectionAngle, nextAngle), MathHelper.TwoPi - MathHelper.Distance(selectionAngle, nextAngle));
                if (distance < smallestAngle)
                {
                    smallestAngleRef = i;
                    smallestAngle = distance;
                }
            }
            if (game.thePlayer != null)
            {
                // Attacks above the unlocked Powers count cannot be chosen, so the current attack
                // stays as it is.
                if (game.currentLevel.Powers < smallestAngleRef)
                    return;
                game.thePlayer.currentAttack = Attacks[smallestAngleRef];
            }
        }
    }
}
