/*
 * Draws the heads-up display each frame from the player's current state: a frame, the selected
 * attack's icon, the level number, one icon per coolant, a cropped heat bar, a ring of experience
 * dots and a stack of health circles. While game.thePlayer is null only an empty batch is begun
 * and ended. Update does no work, so every value is read at draw time. The sellOut flag, checked
 * once in the constructor, swaps the coolant and heat bar art.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace SplodeFramework
{
    public class GameInterface : GameObject
    {
        Texture2D frame;
        Texture2D coolant;
        Texture2D heatBar;
        Texture2D xpDot;
        Texture2D health0;
        Texture2D health1;
        Texture2D health2;
        Texture2D health3;

        /// <summary>
        /// Anchor for every HUD element; the frame lands at this minus (71, 34), which is (-3, 6).
        /// </summary>
        Vector2 Position = new Vector2(68, 40);

        /// <summary>
        /// Cached level text: it is filled from the player on the first draw that finds it empty,
        /// and kept until something sets it back to "".
        /// </summary>
        public string currentLevel;

        public GameInterface(DinoSplode game)
            :base(game)
        {
            frame = game.Content.Load<Texture2D>("Interface//interfaceFrame");
            xpDot = game.Content.Load<Texture2D>("Interface//xpNode");
            health0 = game.Content.Load<Texture2D>("Interface//healthCircle0");
            health1 = game.Content.Load<Texture2D>("Interface//healthCircle1");
            health2 = game.Content.Load<Texture2D>("Interface//healthCircle2");
            health3 = game.Content.Load<Texture2D>("Interface//healthCircle3");

            if (game.sellOut)
            {
                coolant = game.Content.Load<Texture2D>("Pickups//deodorant");
                heatBar = game.Content.Load<Texture2D>("Interface//stinkbar");
            }
            else
            {
                coolant = game.Content.Load<Texture2D>("Pickups//coolant");
                heatBar = game.Content.Load<Texture2D>("Interface//heatBar");
            }

            currentLevel = "";
        }
        public override void Draw()
        {
            game.SpriteBatch.Begin();
            // Reused first for the experience dots, then as the shared centre of the health
            // circles.
            Vector2 drawspot = new Vector2(0);
            if (game.thePlayer != null)
            {
                if (currentLevel == "")
                    currentLevel = game.thePlayer.CurrentLevel.ToString();

                // Draws game interface frame
                game.SpriteBatch.Draw(frame,
                    Position - new Vector2(71, 34), Color.White);
                if (game.thePlayer.currentAttack != null)
                {
                    Texture2D t = game.thePlayer.currentAttack.texture;
                    // Placed at the frame corner plus (98, 185), centred on its own midpoint at
                    // half size.
                    game.SpriteBatch.Draw(t, Position - new Vector2(71, 34) + new Vector2(98, 185), null, Color.White, 0f, 
                        new Vector2(t.Width / 2, t.Height / 2), 0.5f, SpriteEffects.None, 0f);
                }
                // Draws current level
                game.SpriteBatch.DrawString(game.menuFont, currentLevel,
                    Position + new Vector2(13,11), Color.White, 0f, game.menuFont.MeasureString(currentLevel) / 2,
                    .45f, SpriteEffects.None, 1f);
                // Draws coolant
                for(int j = 0; j < game.thePlayer.CoolantCount; j++)
                {
                    // Icons sit 27 pixels apart, starting at Position + (135, 44); a count of zero
                    // draws none.
                    game.SpriteBatch.Draw(coolant, Position + new Vector2(135, 44) + new Vector2(j * 27, 0),
                        null, Color.White, 0f, new Vector2(coolant.Width / 2, coolant.Height / 2), 0.85f, SpriteEffects.None, 1f);
                }
                // Draws heat
                game.SpriteBatch.Draw(heatBar, new Rectangle((int)(Position.X + 96), (int)(Position.Y + 5),
                    (int)(game.thePlayer.Heat * 0.054f), 12),
                    new Rectangle(0, 0, (int)(game.thePlayer.Heat * 0.054f), 12), Color.White);

                // Draw Experience Circle
                float xpRadius = 49f;
                int exptimes, i;
                // Integer division maps experience onto 24 dots: 30 of 100 gives 720 / 100 = 7
                // dots.
                for (exptimes = (game.thePlayer.CurrentExperience * 24) / game.thePlayer.ExperienceBeforeLevelling,
                    i = 0; i < exptimes; ++i)
                {
                    // Each dot steps 15 degrees from 90 on a 49-pixel circle around Position +
                    // (60, 60); with screen Y pointing down, the first dot sits directly below the
                    // centre and later ones go clockwise.
                    drawspot.X = (float)(Position.X + 60 + Math.Cos(MathHelper.ToRadians(90) + ((i * Math.PI * 2) / 24)) * xpRadius);
                    drawspot.Y = (float)(Position.Y + 60 + Math.Sin(MathHelper.ToRadians(90) + ((i * Math.PI * 2) / 24)) * xpRadius);
                    // Each dot is also turned by its own step angle.
                    game.SpriteBatch.Draw(xpDot, drawspot, null, Color.White, (float)((i * Math.PI * 2) / 24),
                        new Vector2(xpDot.Width / 2, xpDot.Height / 2), 0.35f, SpriteEffects.None, 1f);
                }

                // Draws health
                drawspot = Position + new Vector2(60);

                // Health is split into quarters, and each circle below appears only while health
                // is above its threshold; the default deferred batch draws in call order, so later
                // circles land on top.
                float HealthFracTo = game.thePlayer.MaxHealth / 4f;
                float LerpUpTo;
                if (game.thePlayer.Health > HealthFracTo * 3)
                {
                    // Above three quarters the scale is the plain health ratio with no clamp, so
                    // 0.9 gives 0.25 * 0.9.
                    LerpUpTo = game.thePlayer.Health / game.thePlayer.MaxHealth;
                    game.SpriteBatch.Draw(health0, drawspot, null, Color.White, 0, new Vector2(health0.Width / 2, health0.Height / 2), 0.25f * LerpUpTo, SpriteEffects.None, 1f);
                }
                if (game.thePlayer.Health > HealthFracTo * 2)
                {
                    // A ratio of 0.5 maps to 0.57, and 0.75 or more clamps to 1; a ratio of 0.6
                    // gives 0.57 + 0.43 * 0.4, about 0.74.
                    LerpUpTo = MathHelper.Lerp(0.57f, 1f, (game.thePlayer.Health / game.thePlayer.MaxHealth - 0.5f) * 4f);
                    if (LerpUpTo > 1f)
                        LerpUpTo = 1f;
                    game.SpriteBatch.Draw(health1, drawspot, null, Color.White, 0, new Vector2(health1.Width / 2, health1.Height / 2), 0.25f * LerpUpTo, SpriteEffects.None, 1f);
                }
                if (game.thePlayer.Health > HealthFracTo * 1)
                {
                    // Same shape one quarter lower: 0.42 at a ratio of 0.25, full size from 0.5
                    // up.
                    LerpUpTo = MathHelper.Lerp(0.42f, 1f, (game.thePlayer.Health / game.thePlayer.MaxHealth - 0.25f) * 4f);
                    if (LerpUpTo > 1f)
                        LerpUpTo = 1f;
                    game.SpriteBatch.Draw(health2, drawspot, null, Color.White, 0, new Vector2(health2.Width / 2, health2.Height / 2), 0.25f * LerpUpTo, SpriteEffects.None, 1f);
                }
                if (game.thePlayer.Health > 0)
                {
                    // Grows from zero at no health to full size at a quarter.
                    LerpUpTo = MathHelper.Lerp(0f, 1f, (game.thePlayer.Health / game.thePlayer.MaxHealth * 4f));
                    if (LerpUpTo > 1f)
                        LerpUpTo =1f;
                    game.SpriteBatch.Draw(health3, drawspot, null, Color.White, 0, new Vector2(health3.Width / 2, health3.Height / 2), 0.25f * LerpUpTo, SpriteEffects.None, 1f);
                }
            }
            game.SpriteBatch.End();
        }
        /// <summary>
        /// Nothing to update; every HUD value is read from the player in Draw.
        /// </summary>
        public override void Update()
        {
            
        }
    }
}
