/*
 * Holds the tool entries of a panel and the index of the selected one. Each Tool stores its icon,
 * colour, layer character, scale and offset. It also has a place and a page number.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
    public class Tool
    {
        public string Name;
        public Texture2D Icon;
        public char LayerUse;
        public Color color;
        public int place;
        public int page;
        public Vector2 offset;
        public float scale;

        public Tool(string name, Texture2D icon, char layer, Color color, int place, int page, Vector2 offset, float scale)
        {
            this.Name = name;
            this.Icon = icon;
            this.LayerUse = layer;
            this.color = color;
            this.place = place;
            this.page = page;
            this.offset = offset;
            this.scale = scale;
        }
    }

    public class ToolPanel
    {
        public List<Tool> tools = new List<Tool>();
        /// <summary>
        /// An index that is not checked against the number of tools.
        /// </summary>
        public int Selection;
    }
}
