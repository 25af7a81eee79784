/*
 * Plain record for one location. It holds text ids, specials for the first and later visits, lock
 * and opener ids, exit map data, state flags, a map coordinate and six direction exits, all as
 * public fields with no logic. The empty constructor leaves every field at its default: 0, false
 * or null.
 */
using System;
using DraleVan;

//--- Classes ---

internal sealed class Location
{
  //--- Location variables ----------------------------------------------
  public UInt16 Id;
  public UInt16 LongTextId;
  public UInt16 ShortTextId;
  public UInt16 FirstVisitSpecialId;
  public UInt16 OtherVisitSpecialId;
  /// <summary>
  /// Hint.IsSatisfied compares this flag against a BeenAtLocation condition.
  /// </summary>
  public bool BeenAt;
  public UInt16 RequiredItemId;
  public UInt16 LockedBy;
  public UInt16 OpenedBy;
  public UInt16 ExitMapId;
  public UInt16 ExitX;
  public UInt16 ExitY;
  /// <summary>
  /// Nothing here ties IsLocked to the LockedBy and OpenedBy ids; they are set independently.
  /// </summary>
  public bool IsLocked;
  public bool IsHidden;
  public bool IsDark;
  public string Description;
  public MapCoordinate Coordinate;
  public UInt16 Category;
  /// <summary>
  /// The location each way leads to; 0 is no exit.
  /// </summary>
  public UInt16 NorthExit;
  public UInt16 SouthExit;
  public UInt16 EastExit;
  public UInt16 WestExit;
  public UInt16 UpExit;
  public UInt16 DownExit;
  public bool IsVehicle;
  public bool CanBeExited;
  public string Name;


  //----------------------
  //--- Location.Create ---
  //----------------------
  public Location()
  {
  }
};
