/*
 * Holds one hint condition, plus an optional second one joined to it by And or Or, and checks them
 * against the live game data. IsSatisfied evaluates the first condition, evaluates the second only
 * when the joiner is not NA, and then combines the two results. Each condition reads one of three
 * things: whether a trigger has fired, whether a location has been visited, or where a non-fixed
 * item currently is. The setters let the hint be rebuilt in place after construction.
 */
using System;
using DraleVan;
using DraleVan.UserHelp;

//--- Classes ---

internal sealed class Hint
{
  //--- Hint variables --------------------------------------------------
  private UInt16 id;
  private IHint hint;
  private HintJoiner joiner;
  private IHint nextHint;
  private UInt16 nextId;


  //------------------
  //--- Hint.Create ---
  //------------------
  public Hint(UInt16 inId, IHint inHint, HintJoiner inJoiner, IHint inNextHint, UInt16 inNextId)
  {
    id = inId;
    hint = inHint;
    joiner = inJoiner;
    nextHint = inNextHint;
    nextId = inNextId;
  }

  //--- Getters ---
  public UInt16 GetId() { return id; }
  public IHint GetHint() { return hint; }
  public HintJoiner GetJoiner() { return joiner; }
  public IHint GetNextHint() { return nextHint; }
  public UInt16 GetNextId() { return nextId; }

  //--- Setters ---
  public void SetId(UInt16 inId) { id = inId; }
  public void SetHint(IHint inHint) { hint = inHint; }
  public void SetJoiner(HintJoiner inJoiner) { joiner = inJoiner; }
  public void SetNextHint(IHint inHint) { nextHint = inHint; }
  public void SetNextId(UInt16 inId) { nextId = inId; }


  //-----------------------
  //--- Hint.IsSatisfied ---
  //-----------------------
  public bool IsSatisfied(GameDataClass inGameData)
  {
    // Both flags start false, so a lookup that finds nothing, or a type with no case below, counts
    // as not met.
    bool firstMet = false;
    bool secondMet = false;

    // Evaluate the first condition.
    switch (hint.GetItemType())
    {
      case HintItemType.IsSpecialDone:
      {
        // The cast relies on GetItemType matching the concrete class, and a mismatch throws
        // InvalidCastException.
        HintItemIsSpecialDone condition = (HintItemIsSpecialDone)GetHint();
        // TryGetValue leaves trigger null when the id is absent, so the null test makes a missing
        // trigger fail the condition instead of throwing.
        inGameData.Specials.TryGetValue(condition.GetSpecialID(), out Trigger trigger);
        // The test is equality with the expected flag, so a hint can ask for a trigger that has
        // not fired: expected false and Triggered false gives true.
        firstMet = trigger != null && trigger.Triggered == condition.GetSpecialDone();
        break;
      }
      case HintItemType.BeenAtLocation:
      {
        HintItemBeenAtLocation condition = (HintItemBeenAtLocation)GetHint();
        inGameData.Locations.TryGetValue(condition.GetLocationID(), out Location location);
        firstMet = location != null && location.BeenAt == condition.GetBeenAtLocation();
        break;
      }
      case HintItemType.IsItemAtLocation:
      {
        HintItemIsItemAtLocation condition = (HintItemIsItemAtLocation)GetHint();
        inGameData.NonFixedItems.TryGetValue(condition.GetNonFixedItemID(), out NonFixedItem item);
        // Compares the item's current location id with the one in the condition.
        firstMet = item != null && item.GetLocation() == condition.GetLocationID();
        break;
      }
      case HintItemType.IsItemNotAtLocation:
      {
        HintItemIsItemNotAtLocation condition = (HintItemIsItemNotAtLocation)GetHint();
        inGameData.NonFixedItems.TryGetValue(condition.GetNonFixedItemID(), out NonFixedItem item);
        // An item missing from the dictionary gives false here too, even though it is not at the
        // location.
        firstMet = item != null && item.GetLocation() != condition.GetLocationID();
        break;
      }
      // An unused first condition stays false, so with joiner NA the hint is never satisfied.
      case HintItemType.NotUsed:
        break;
    }

    // Evaluate the joined condition, if any.
    if (joiner != HintJoiner.NA)
    {
      // nextHint is read only when a joiner is set, so it may be null under NA but must be
      // non-null for And or Or.
      switch (nextHint.GetItemType())
      {
        case HintItemType.NotUsed:
          // An unused second condition counts as met, so And with a met first condition and an
          // unused second gives true.
          secondMet = true;
          break;
        case HintItemType.IsSpecialDone:
        {
          // These cases use GetNextHint, so each one tests the second condition against the same
          // dictionaries as the first.
          HintItemIsSpecialDone condition = (HintItemIsSpecialDone)GetNextHint();
          inGameData.Specials.TryGetValue(condition.GetSpecialID(), out Trigger trigger);
          secondMet = trigger != null && trigger.Triggered == condition.GetSpecialDone();
          break;
        }
        case HintItemType.BeenAtLocation:
        {
          HintItemBeenAtLocation condition = (HintItemBeenAtLocation)GetNextHint();
          inGameData.Locations.TryGetValue(condition.GetLocationID(), out Location location);
          secondMet = location != null && location.BeenAt == condition.GetBeenAtLocation();
          break;
        }
        case HintItemType.IsItemAtLocation:
        {
          HintItemIsItemAtLocation condition = (HintItemIsItemAtLocation)GetNextHint();
          inGameData.NonFixedItems.TryGetValue(condition.GetNonFixedItemID(), out NonFixedItem item);
          secondMet = item != null && item.GetLocation() == condition.GetLocationID();
          break;
        }
        case HintItemType.IsItemNotAtLocation:
        {
          HintItemIsItemNotAtLocation condition = (HintItemIsItemNotAtLocation)GetNextHint();
          inGameData.NonFixedItems.TryGetValue(condition.GetNonFixedItemID(), out NonFixedItem item);
          secondMet = item != null && item.GetLocation() != condition.GetLocationID();
          break;
        }
      }
    }

    // Combine the results.
    bool result = false;
    // Example: joiner Or, first false, second true gives true, while And with the same inputs
    // gives false. A joiner value outside these three cases leaves result false.
    switch (joiner)
    {
      case HintJoiner.NA:
        result = firstMet;
        break;
      case HintJoiner.And:
        result = firstMet && secondMet;
        break;
      case HintJoiner.Or:
        result = firstMet || secondMet;
        break;
    }
    return result;
  }
};
