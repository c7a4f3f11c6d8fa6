/*
 * Links a button position to a gate that runs from gateStart to gateEnd, with a flag for
 * horizontal layout.
 */
using Microsoft.Xna.Framework;
namespace XMLTypes
{
    public struct ButtonGateInfo
    {
        public Vector2 buttonPos;
        public Vector2 gateStart;
        public Vector2 gateEnd;
        /// <summary>
        /// The caller passes this in; it is not computed from gateStart and gateEnd.
        /// </summary>
        public bool Horizontal;
        public ButtonGateInfo(Vector2 buttonposition, Vector2 gatestart, Vector2 gateend, bool horizontal)
        {
            buttonPos = buttonposition;
            gateStart = gatestart;
            gateEnd = gateend;
            Horizontal = horizontal;
        }
    }
}
