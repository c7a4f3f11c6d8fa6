// Stand-in for the Bloom post-processing library: the game names it only in using lines.
namespace Bloom { }
