namespace Crocs_World_Construction_Kit
{
    /// <summary>
    /// Extra settings of an object on one map cell, saved in the map file: for a fireball (typ 40)
    /// the chain length, its angle in degrees and its turning direction.
    /// </summary>
    class ObjectData
    {
        public int typ;
        public int length;
        public int degrees;
        public int direction;
    }
}
