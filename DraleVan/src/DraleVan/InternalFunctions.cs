using System;

namespace DraleVan
{
    public static class InternalFunctions
    {
        //- Check if the string passed in is an integer value
        public static bool IsInteger(string invalue)
        {
            ushort outval;
            // Accepts only values from 0 to 65535. Negative or larger numbers return false, as do
            // null and empty input.
            bool isInt = UInt16.TryParse(invalue, out outval);
            return isInt;
        }
    }
}
