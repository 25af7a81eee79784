//--- Classes ---

internal sealed partial class ByteCursor
{
  //--- ByteCursor variables --------------------------------------------
  private int position;
  private byte[] data;
  private int marker;


  //------------------------
  //--- ByteCursor.Create ---
  //------------------------
  public ByteCursor(byte[] inData)
  {
    // Runs before data is assigned, so SetPosition must not read data at this point. Starting at
    // -1 places the cursor before the first byte.
    SetPosition(-1);
    data = inData;
  }
};
