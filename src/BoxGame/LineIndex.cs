namespace BoxGame
{
    /// <summary>
    /// Index of a line: d is 0 for a horizontal line and 1 for a vertical one, x the row, y the
    /// column.
    /// </summary>
    public struct LineIndex
    {
        public int d;
        public int x;
        public int y;

        public LineIndex(int d, int x, int y)
        {
            this.d = d;
            this.x = x;
            this.y = y;
        }

        // add an offset to every part
        public static LineIndex operator +(LineIndex a, LineIndex b)
        {
            return new LineIndex(a.d + b.d, a.x + b.x, a.y + b.y);
        }

        // "d_x_y", the key of the line dictionaries
        public override string ToString()
        {
            return d + "_" + x + "_" + y;
        }
    }
}
