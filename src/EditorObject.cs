using Microsoft.Xna.Framework;

namespace Crocs_World_Construction_Kit
{
    /// <summary>
    /// One entry of the editor's palettes: the tile or object id it places, the map layer a plain
    /// tile goes to (1, or 2 for water), whether it is an object, extra info for the placement
    /// (2 platform, 3 spikeball, 4 fireball) and the rectangle it is drawn and tapped in.
    /// </summary>
    class EditorObject
    {
        public int id;
        public int info;
        public int layer = 1;
        public bool isObject;
        public Rectangle rect;
    }
}
