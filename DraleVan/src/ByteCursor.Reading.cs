using System;
using System.Text;

//--- Classes ---

internal sealed partial class ByteCursor
{
  //-----------------------------
  //--- ByteCursor.SetPosition ---
  //-----------------------------
  /// <summary>
  /// Places the cursor on the last byte read; -1 is before the first byte.
  /// </summary>
  public void SetPosition(int inPosition)
  {
    position = inPosition;
  }


  //-----------------------
  //--- ByteCursor.AtEnd ---
  //-----------------------
  public bool AtEnd()
  {
    return position + 1 >= data.Length;
  }


  //--------------------------
  //--- ByteCursor.ReadLine ---
  //--------------------------
  /// <summary>
  /// Reads the UTF-8 text up to the next line break and steps over the break.
  /// </summary>
  public string ReadLine()
  {
    // The marker holds the line's first byte while the cursor walks to its end.
    marker = position + 1;
    while ((position + 1 < data.Length) && (data[position + 1] != '\n'))
    {
      position++;
    }
    string line = Encoding.UTF8.GetString(data, marker, position + 1 - marker).TrimEnd('\r');
    SetPosition(position + 1);
    return line;
  }
};
