namespace DraleVan
{
    //- This is a class to allow for a Rectangle with ushort and not int values
    public class GenericRectangle
    {
        /// <summary>
        /// The ushort fields keep every coordinate and size non-negative, in the range 0 to 65535.
        /// </summary>
        public ushort X;
        public ushort Y;
        public ushort Width;
        public ushort Height;

        public GenericRectangle(ushort x, ushort y, ushort width, ushort height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}
