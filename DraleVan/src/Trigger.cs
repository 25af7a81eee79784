using System;
using System.Collections.Generic;
using DraleVan;

//--- Classes ---

/// <summary>
/// A special: the Specials.cs objects it performs, in order, each time it runs, also where a
/// location's visit runs it.
/// </summary>
internal sealed class Trigger
{
  //--- Trigger variables -----------------------------------------------
  public UInt16 Id;
  /// <summary>
  /// Set once the trigger has run to its end; hints read it.
  /// </summary>
  public bool Triggered;
  public List<ISpecial> Specials;


  //---------------------
  //--- Trigger.Create ---
  //---------------------
  public Trigger(UInt16 inId, List<ISpecial> inSpecials)
  {
    Id = inId;
    Specials = inSpecials;
  }


  //----------------------
  //--- Trigger.Execute ---
  //----------------------
  public void Execute(GameDataClass inGameData)
  {
    foreach (ISpecial special in Specials)
    {
      switch (special.GetItemType())
      {
        case SpecialType.AddFixedLocation:
        {
          AddFixedLocationSpecial add = (AddFixedLocationSpecial)special;
          inGameData.FixedItems[add.GetItemId()].SetLocation(add.GetLocationId());
          break;
        }
        case SpecialType.DeleteFixedLocations:
        {
          UInt16 locationId = ((DeleteFixedLocationsSpecial)special).GetLocationId();
          foreach (FixedItem item in inGameData.FixedItems.Values)
          {
            item.GetLocations().RemoveAll(location => location == locationId);
          }
          break;
        }
        case SpecialType.BeenAtLocation:
        {
          BeenAtLocationSpecial beenAt = (BeenAtLocationSpecial)special;
          inGameData.Locations[beenAt.GetLocationId()].BeenAt = beenAt.GetBeenAt();
          break;
        }
        case SpecialType.ChangeMap:
        {
          // The exit is re-pointed, and so is each door between the location and the old exit.
          ChangeMapSpecial change = (ChangeMapSpecial)special;
          ref UInt16 exit = ref GetExit(inGameData.Locations[change.GetMapId()], change.GetDirections());
          UInt16 oldExit = exit;
          exit = change.GetEntryPoint();
          foreach (Door door in inGameData.Doors.Values)
          {
            door.MapChange(oldExit, exit, change.GetMapId());
          }
          break;
        }
        case SpecialType.IsItemSomewhere:
        {
          // A condition: the trigger goes on only while it holds.
          if (!IsItemSomewhere(inGameData, (IsItemSomewhereSpecial)special))
          {
            return;
          }
          break;
        }
        case SpecialType.ContinueAnotherSpecial:
          inGameData.Specials[((ContinueAnotherSpecialSpecial)special).GetSpecialId()].Execute(inGameData);
          break;
      }
    }
    Triggered = true;
    inGameData.CompleteWalkthroughSteps(WalkthroughType.PerformSpecial, Id);
  }


  //------------------------------
  //--- Trigger.IsItemSomewhere ---
  //------------------------------
  /// <summary>
  /// True while the non-fixed item lies at a location of the map whose you-are-here point is
  /// inside the rectangle; either corner may come first.
  /// </summary>
  private static bool IsItemSomewhere(GameDataClass inGameData, IsItemSomewhereSpecial inSpecial)
  {
    Location location;
    if (!inGameData.Locations.TryGetValue(inGameData.NonFixedItems[inSpecial.GetItemId()].GetLocation(), out location))
    {
      return false;
    }
    MapCoordinate point = location.Coordinate;
    return (point.MapNumber == inSpecial.GetMapId())
      && (point.YouAreHereX >= Math.Min(inSpecial.GetX1(), inSpecial.GetX2())) && (point.YouAreHereX <= Math.Max(inSpecial.GetX1(), inSpecial.GetX2()))
      && (point.YouAreHereY >= Math.Min(inSpecial.GetY1(), inSpecial.GetY2())) && (point.YouAreHereY <= Math.Max(inSpecial.GetY1(), inSpecial.GetY2()));
  }


  //----------------------
  //--- Trigger.GetExit ---
  //----------------------
  private static ref UInt16 GetExit(Location inLocation, ValidDirections inDirection)
  {
    switch (inDirection)
    {
      case ValidDirections.North: return ref inLocation.NorthExit;
      case ValidDirections.South: return ref inLocation.SouthExit;
      case ValidDirections.East: return ref inLocation.EastExit;
      case ValidDirections.West: return ref inLocation.WestExit;
      case ValidDirections.Up: return ref inLocation.UpExit;
      default: return ref inLocation.DownExit;
    }
  }
};
