using System;
using DraleVan;

//--- Classes ---

internal sealed class LocationData
{
  //--- LocationData variables ------------------------------------------
  public UInt16 Id;
  /// <summary>
  /// The constructor sets nothing, so every link, id and coordinate starts at zero and every flag
  /// starts at false.
  /// </summary>
  public UInt16 NorthLink;
  public UInt16 EastLink;
  public UInt16 SouthLink;
  public UInt16 WestLink;
  public bool BeenAt;
  public UInt16 RequiredItemId;
  public UInt16 LockedBy;
  public UInt16 OpenedBy;
  public UInt16 ExitMapId;
  public UInt16 ExitX;
  public UInt16 ExitY;
  public bool IsLocked;
  public bool IsHidden;
  public bool IsDark;
  /// <summary>
  /// Starts null rather than empty until something assigns it.
  /// </summary>
  public string Description;
  public MapCoordinate Coordinate;
  public UInt16 Category;


  //--------------------------
  //--- LocationData.Create ---
  //--------------------------
  public LocationData()
  {
  }
};
