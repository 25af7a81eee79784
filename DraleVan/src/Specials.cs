/*
 * Data holders for the kinds of special, one class per kind, each implementing ISpecial. Each
 * constructor stores its arguments and stamps the SpecialType tag matching its class. Callers can
 * then switch on GetItemType and cast to the concrete class, the same pattern Hint uses for its
 * conditions. SetItemType can overwrite the tag, after which the tag no longer matches the class
 * and such a cast throws.
 */
using System;
using DraleVan;

//--- Classes ---

internal sealed class AddFixedLocationSpecial : ISpecial
{
  /// <summary>
  /// The fields are protected, but the class is sealed, so in practice they act as private.
  /// </summary>
  protected UInt16 ItemId;
  protected UInt16 LocationId;
  protected SpecialType ItemType;

  public AddFixedLocationSpecial(UInt16 inItemId, UInt16 inLocationId)
  {
    ItemId = inItemId;
    LocationId = inLocationId;
    // Every new instance reports AddFixedLocation until SetItemType is called.
    ItemType = SpecialType.AddFixedLocation;
  }

  /// <summary>
  /// This class has no setters for the item and location ids, so both are fixed at construction.
  /// </summary>
  public UInt16 GetItemId() { return ItemId; }
  public UInt16 GetLocationId() { return LocationId; }

  public SpecialType GetItemType() { return ItemType; }
  public void SetItemType(SpecialType inType) { ItemType = inType; }
};


/// <summary>
/// Pairs a location id with a BeenAt value; the pair is stored as given and never checked against
/// any Location.
/// </summary>
internal sealed class BeenAtLocationSpecial : ISpecial
{
  protected UInt16 locationId;
  protected bool beenAt;
  protected SpecialType itemType;

  public BeenAtLocationSpecial(UInt16 inLocationId, bool inBeenAt)
  {
    locationId = inLocationId;
    beenAt = inBeenAt;
    itemType = SpecialType.BeenAtLocation;
  }

  public UInt16 GetLocationId() { return locationId; }
  public bool GetBeenAt() { return beenAt; }
  public void SetLocationId(UInt16 inLocationId) { locationId = inLocationId; }
  public void SetBeenAt(bool inBeenAt) { beenAt = inBeenAt; }

  public SpecialType GetItemType() { return itemType; }
  public void SetItemType(SpecialType inType) { itemType = inType; }
};


/// <summary>
/// Holds a target map id, a ValidDirections value and an entry point id, all replaceable through
/// the setters.
/// </summary>
internal sealed class ChangeMapSpecial : ISpecial
{
  protected UInt16 mapId;
  protected ValidDirections directions;
  protected UInt16 entryPoint;
  protected SpecialType itemType;

  public ChangeMapSpecial(UInt16 inMapId, ValidDirections inDirections, UInt16 inEntryPoint)
  {
    mapId = inMapId;
    directions = inDirections;
    entryPoint = inEntryPoint;
    itemType = SpecialType.ChangeMap;
  }

  public UInt16 GetMapId() { return mapId; }
  public ValidDirections GetDirections() { return directions; }
  public UInt16 GetEntryPoint() { return entryPoint; }
  public void SetMapId(UInt16 inMapId) { mapId = inMapId; }
  public void SetDirections(ValidDirections inDirections) { directions = inDirections; }
  public void SetEntryPoint(UInt16 inEntryPoint) { entryPoint = inEntryPoint; }

  public SpecialType GetItemType() { return itemType; }
  public void SetItemType(SpecialType inType) { itemType = inType; }
};


/// <summary>
/// Carries a single location id and no item id, unlike AddFixedLocationSpecial.
/// </summary>
internal sealed class DeleteFixedLocationsSpecial : ISpecial
{
  protected UInt16 LocationId;
  protected SpecialType ItemType;

  public DeleteFixedLocationsSpecial(UInt16 inLocationId)
  {
    LocationId = inLocationId;
    ItemType = SpecialType.DeleteFixedLocations;
  }

  public UInt16 GetLocationId() { return LocationId; }
  public void SetLocationId(UInt16 inLocationId) { LocationId = inLocationId; }

  public SpecialType GetItemType() { return ItemType; }
  public void SetItemType(SpecialType inType) { ItemType = inType; }
};


/// <summary>
/// Holds an item id, a map id and two X/Y coordinate pairs.
/// </summary>
internal sealed class IsItemSomewhereSpecial : ISpecial
{
  protected UInt16 ItemId;
  protected UInt16 MapId;
  protected UInt16 X1;
  protected UInt16 Y1;
  protected UInt16 X2;
  protected UInt16 Y2;
  protected SpecialType itemType;

  /// <summary>
  /// The coordinates are stored as given, so no order between X1 and X2 or between Y1 and Y2 is
  /// enforced.
  /// </summary>
  public IsItemSomewhereSpecial(UInt16 inItemId, UInt16 inMapId, UInt16 inX1, UInt16 inY1, UInt16 inX2, UInt16 inY2)
  {
    ItemId = inItemId;
    MapId = inMapId;
    X1 = inX1;
    Y1 = inY1;
    X2 = inX2;
    Y2 = inY2;
    itemType = SpecialType.IsItemSomewhere;
  }

  public UInt16 GetItemId() { return ItemId; }
  public UInt16 GetMapId() { return MapId; }
  public UInt16 GetX1() { return X1; }
  public UInt16 GetY1() { return Y1; }
  public UInt16 GetX2() { return X2; }
  public UInt16 GetY2() { return Y2; }
  public void SetItemId(UInt16 inItemId) { ItemId = inItemId; }
  public void SetMapId(UInt16 inMapId) { MapId = inMapId; }
  public void SetX1(UInt16 inX1) { X1 = inX1; }
  public void SetY1(UInt16 inY1) { Y1 = inY1; }
  public void SetX2(UInt16 inX2) { X2 = inX2; }
  public void SetY2(UInt16 inY2) { Y2 = inY2; }

  public SpecialType GetItemType() { return itemType; }
  public void SetItemType(SpecialType inType) { itemType = inType; }
};


/// <summary>
/// Stores the id of another special; nothing here checks that the id exists or that it differs from
/// this special's own id.
/// </summary>
internal sealed class ContinueAnotherSpecialSpecial : ISpecial
{
  protected UInt16 SpecialId;
  protected SpecialType itemType;

  public ContinueAnotherSpecialSpecial(UInt16 inSpecialId)
  {
    SpecialId = inSpecialId;
    // The tag is set last, after the id, so every instance starts out reporting
    // ContinueAnotherSpecial.
    itemType = SpecialType.ContinueAnotherSpecial;
  }

  public UInt16 GetSpecialId() { return SpecialId; }
  public void SetSpecialId(UInt16 inSpecialId) { SpecialId = inSpecialId; }

  public SpecialType GetItemType() { return itemType; }
  public void SetItemType(SpecialType inType) { itemType = inType; }
};
