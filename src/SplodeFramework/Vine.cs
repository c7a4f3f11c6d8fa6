/*
 * Models a hanging vine as one column of masses joined by springs, with the top mass pinned. Draw
 * places one rotated sprite per spring at its upper node. The last spring uses a separate end
 * texture.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XMLTypes;

namespace SplodeFramework
{
    public class Vine : Ragdoll
    {
        private Texture2D texture;  
        private Texture2D endtexture;
        public Vine(int segs , int length, Vector2 startPos, float k, bool isElastic, int physiterations, DinoSplode game)
            : base(segs, length, startPos, k, isElastic, physiterations, game)
        {

            iterations = physiterations;
            elastic = isElastic;
            this.game = game;      
              // segs springs need segs + 1 masses, spaced length apart straight down from
              // startPos.
              for (int i = 0; i < segs + 1; i++)
            {
                massArray.Add(new Mass(new Vector2(startPos.X, startPos.Y + (i * length)), game));
            }

            for (int i = 0; i < segs; i++)
            {
                // All three lengths passed are length, so these springs come out the same whether
                // or not isElastic is set.
                springArray.Add(new Spring(k, length, length, length, i, i + 1, game));
            }
            massArray[0].Anchor = true;


            texture = game.Content.Load<Texture2D>("vine");
            endtexture = game.Content.Load<Texture2D>("vine_end");
        }
          public override void Draw()
        {
              if (IsOnScreen())
        {    
            for (int i = 0; i < springArray.Count; i++)
                {      
                    Vector2 normalize = massArray[springArray[i].StartNode].Position - massArray[springArray[i].EndNode].Position;
                    normalize.Normalize();
                    if (springArray[i]!=springArray.Last())
                    {
                        // The rotation is atan2 of (start minus end), plus π, minus 90°. A segment
                        // hanging straight down gives atan2(-1, 0) + π - π/2 = 0, so the texture
                        // draws upright with its (4, 0) origin at the start node.
                        game.SpriteBatch.Draw(texture, game.worldRef + massArray[springArray[i].StartNode].Position, null, Color.White, ((float)Math.Atan2(normalize.Y, normalize.X) + (float)Math.PI) - MathHelper.ToRadians(90), new Vector2(4, 0), 1f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        game.SpriteBatch.Draw(endtexture, game.worldRef + massArray[springArray[i].StartNode].Position, null, Color.White, ((float)Math.Atan2(normalize.Y, normalize.X) + (float)Math.PI) - MathHelper.ToRadians(90), new Vector2(4, 0), 1f, SpriteEffects.None, 0f);
                    }
                }
            }
        }
    }
}
