// Stand-in for Microsoft.Xna.Framework.Net (XNA 3.1): the game names it only in using lines.
namespace Microsoft.Xna.Framework.Net { }
