/*
 * Holds the game's content in public fields: a title, response texts, labels and choices, a mode
 * byte, start and end location ids, and dictionaries keyed by 16-bit id for locations, items,
 * doors, triggers, exchange groups, default responses, hints and walkthrough steps. Callers read
 * and write these fields directly, with no accessors in between. The constructor hands all setup
 * to Initialize.
 */
using System;
using System.Collections.Generic;
using DraleVan;
using DraleVan.UserHelp;

//--- Classes ---

internal sealed partial class GameState
{
  //--- GameState variables -----------------------------------------
  public string Title;
  public Dictionary<UInt16, string> Responses;

  public List<IndexedText> Labels;
  public List<IndexedText> Choices;
  public byte Mode;
  
  public UInt16 StartingLocation;
  public UInt16 EndLocation;
  
  public Dictionary<UInt16, Location> Locations;
  public Dictionary<UInt16, FixedItem> FixedItems;
  public Dictionary<UInt16, NonFixedItem> NonFixedItems;
  public Dictionary<UInt16, Door> Doors;
  public Dictionary<UInt16, Trigger> Specials;
  public Dictionary<UInt16, ExchangeGroup> ItemStates;
  public Dictionary<UInt16, string> DefaultResponses;
  
  public Dictionary<UInt16, Hint> Hints;
  public Dictionary<UInt16, WalkthroughItem> Walkthrough;

  /// <summary>
  /// A placeholder label with index 0 and empty text, built once for each GameState when it is
  /// created.
  /// </summary>
  public IndexedText EmptyLabel = new IndexedText(0, String.Empty);


  //-----------------------
  //--- GameState.Create ---
  //-----------------------
  public GameState()
  {
    // Field initialisers such as EmptyLabel run before this call, so Initialize can already use
    // them.
    Initialize();
  }


  //--- Nested classes ---------------------------------------------------
  public sealed class IndexedText
  {
    public string Text;
    public int Index;

    /// <summary>
    /// Stores the index and text as given; nothing checks that the index is unique or the text
    /// non-null.
    /// </summary>
    public IndexedText(int inIndex, string inText)
    {
      Index = inIndex;
      Text = inText;
    }
  };
  
  
};  // End of GameState
