// STAND-IN, not the project's own code: the decoder of the code's hidden strings is not part of
// these files. This replacement decodes nothing; each hidden string reads as its own number, and
// the data files are named by those numbers.

//--- Classes ---

internal static class StringLookup
{
  public static string DecodeString(int inNumber)
  {
    return inNumber.ToString();
  }
};
