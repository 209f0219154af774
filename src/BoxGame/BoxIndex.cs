namespace BoxGame
{
    /// <summary>
    /// Index of a box: x the row, y the column of its top-left corner.
    /// </summary>
    public struct BoxIndex
    {
        public int x;
        public int y;

        public BoxIndex(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        // add an offset to both parts
        public static BoxIndex operator +(BoxIndex a, BoxIndex b)
        {
            return new BoxIndex(a.x + b.x, a.y + b.y);
        }

        // "x_y", the key of the box dictionaries
        public override string ToString()
        {
            return x + "_" + y;
        }
    }
}
