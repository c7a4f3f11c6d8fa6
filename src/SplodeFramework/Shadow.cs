using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SplodeFramework
{
    /// <summary>
    /// Shadow class filled in by the light class. Contains variables relating to the corners of the shadow created
    /// </summary>
    public class Shadow 
    {
        /// <summary>
        /// A pooled shadow quad that Light fills in and that is reused after DeActivate.
        /// </summary>
        VertexPositionColor[] area;
        public bool active;
        DinoSplode game;

        /// <summary>
        /// The corner order is top-left, top-right, bottom-left, bottom-right, which is the same
        /// order Light writes into Area.
        /// </summary>
        public Shadow(VertexPositionColor topLeft, VertexPositionColor topRight, VertexPositionColor bottomLeft, VertexPositionColor bottomRight,
            DinoSplode game)
        {
            area = new VertexPositionColor[4];
            area[0] = topLeft;
            area[1] = topRight;
            area[2] = bottomLeft;
            area[3] = bottomRight;
            this.game = game;

            // A new shadow starts inactive, so Light's search can claim it.
            active = false;
            
            
           
        }
        
        #region Fields
        /// <summary>
        /// Returns and set the Vertex area of Shadow.
        /// </summary>
        public VertexPositionColor[] Area
        {
            // Returns the internal array itself, so writes through Area change this shadow
            // directly.
            get { return area; }
            set { area = value; }
        }
        #endregion

        /// <summary>
        /// Sets Shadow to false making it invisible and making it availible for reuse
        /// </summary>
        public void DeActivate()
        {
            active = false;
        }
    }
}
