/*
 * Holds the data for one spring between two nodes named by index: stiffness, rest, minimum and
 * maximum lengths and a force vector. Its Draw and Update do nothing, so whatever uses it must
 * read and write these fields.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace SplodeFramework
{
    public class Spring : GameObject
    {
        public float K; //spring constant
        public float minLength; //min allowed length
        public float maxLength; //max allowed length
        public float restLength; //restLength
        public Vector2 Force;

        public int StartNode;
        public int EndNode;

        /// <summary>
        /// The parameters take max before min, the reverse of the field declaration order, so
        /// callers must pass them in that order.
        /// </summary>
        public Spring(float k, float rest, float max, float min, int start, int end, DinoSplode game) : base(game)
        {
            K = k;
            restLength = rest;
            minLength = min;
            maxLength = max;

            StartNode = start;
            EndNode = end;

            Force = Vector2.Zero;
        }

        public override void Draw()
        {
        }

        public override void Update()
        {
        }
    }
}
