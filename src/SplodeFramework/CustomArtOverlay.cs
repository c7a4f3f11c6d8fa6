/*
 * Holds one placed decoration texture with its position, rotation, scale and layer. Draw centres
 * it on its position offset by 32 and by the world scroll, and IsOnScreen tells whether its
 * horizontal extent overlaps the screen.
 */
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace SplodeFramework
{
    public class CustomArtOverlay
    {
        public Vector2 Position;
        public float Rotation;
        public float Scale;
        public int Layer;
        public Texture2D Texture;
        public string textureName;
        DinoSplode game;

        public CustomArtOverlay(Vector2 position, float rotation, float scale, int layer, Texture2D texture, string textureName, DinoSplode game)
        {
            this.Position = position;
            this.Rotation = rotation;
            this.Scale = scale;
            this.Layer = layer;
            this.Texture = texture;
            this.textureName = textureName;
            this.game = game;
        }
        public void Draw()
        {
            // The origin is the texture's centre, so rotation and scale act about the point
            // Position + (32, 32) + worldRef.
            game.SpriteBatch.Draw(Texture, Position + new Vector2(32) + game.worldRef, null, Color.White, Rotation, new Vector2(Texture.Width / 2, Texture.Height / 2), Scale, SpriteEffects.None, 0);
        }
        public bool IsOnScreen()
        {
            // Only X is tested: a 100-wide texture at scale 2 spans 100 either side of its centre,
            // which must then lie between -100 and SCREEN_WIDTH + 100.
            return (Position + game.worldRef + new Vector2(32) + new Vector2(Texture.Width / 2 * Scale, 0)).X > 0 && (Position + game.worldRef + new Vector2(32) - new Vector2(Texture.Width / 2 * Scale, 0)).X < DinoSplode.SCREEN_WIDTH;
        }
    }
}
