using System;
using System.Collections.Generic;
using System.Linq;
using DraleVan;

//--- Classes -------------------------------------------------------
internal sealed class CommandProcessor
{
  //--- Delegates -------------------------------------------------------
  public delegate void ProcessCompleteHandler();
  /// <summary>
  /// Receives a single string; whatever the processor reports through its ClearMainTextBlock event is
  /// assumed to use this shape.
  /// </summary>
  public delegate void TextOutputHandler(string TheString);
  public delegate void LocationChangeHandler(UInt16 TheMap);

  //--- CommandProcessor.Public Variables -----------------------------------------
  public event TextOutputHandler    ClearMainTextBlock;
  /// <summary>
  /// Only Temp_CommandLine is given a value by the constructor; CommandLineOutput and CurrentVerb
  /// stay null until something assigns them.
  /// </summary>
  public string                     Temp_CommandLine;
  public string[]                   CommandLineOutput;
  public string                     CurrentVerb;
  
  //--- CommandProcessor.Private variables ----------------------------------------
  public event ProcessCompleteHandler   CreateCommandLineOutput;
  /// <summary>
  /// None of the events are set by the constructor, so each stays null until assigned.
  /// </summary>
  public event LocationChangeHandler    RefreshInterface;
  
  private IThing                        tFirstThing;
  private IThing                        tLastThing;
  
  private GameDataClass                 gameData;
  private GameSettingsClass             gameSettings;
  /// <summary>
  /// Left at its default of zero by the constructor.
  /// </summary>
  private UInt16                        currentIndex;


  //-------------------------------
  //--- CommandProcessor.Create ---
  //-------------------------------
  public CommandProcessor(GameDataClass inGameData, GameSettingsClass inGameSettings)

  {
    // Both references are stored as given, so the controller shares state with the caller rather
    // than holding its own copy.
    gameData = inGameData;
    gameSettings = inGameSettings;
    Temp_CommandLine = String.Empty;
    return;
  }

  //------------------------------------------
  //--- CommandProcessor.HandleFreeFormInput ---
  //------------------------------------------
  /// <summary>
  /// A typed line: a direction, alone or after the Go word, moves; a verb starts a command, which
  /// runs at once when its objects follow and else waits for them; words typed while a verb waits
  /// complete its command.
  /// </summary>
  public void HandleFreeFormInput(string inInput)
  {
    string line = inInput.Trim();
    string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
      return;
    }
    ValidCommands verb = gameData.GetValidCommandByTypedString(words[0]);
    if ((verb == ValidCommands.Unknown) && !String.IsNullOrEmpty(CurrentVerb))
    {
      HandleFreeFormInput(Temp_CommandLine.Replace(Word(DefaultResponseKeys.CommandOnJoinerFull), Word(DefaultResponseKeys.SingleWordOn)) + " " + line);
      return;
    }
    ForceExamine();
    Temp_CommandLine = line;
    if (verb == ValidCommands.Unknown)
    {
      int at = ((words.Length == 2) && Same(words[0], Word(DefaultResponseKeys.SingleWordGo))) ? 1 : 0;
      ValidDirections direction = gameData.GetValidDirectionByTypedString(words[at], gameSettings.GetEnableSingleLetterDirectionMoves());
      if ((words.Length == at + 1) && (direction != ValidDirections.Unknown))
      {
        Move(direction);
      }
      else
      {
        Fail(gameData.GetInvalidCommandError(line));
      }
      return;
    }
    CurrentVerb = gameData.GetValidCommandString(verb);
    if (words.Length == 1)
    {
      Temp_CommandLine = CurrentVerb;
      return;
    }
    // The first object is the words before the On word, the second those after it.
    int on = Array.FindIndex(words, w => Same(w, Word(DefaultResponseKeys.SingleWordOn)));
    if ((on == 1) || (on == words.Length - 1))
    {
      Fail(Word(DefaultResponseKeys.UseMissingObjectError));
      return;
    }
    tFirstThing = FindThing(words.Skip(1).Take((on < 0 ? words.Length : on) - 1).ToArray());
    if (on > 0)
    {
      tLastThing = FindThing(words.Skip(on + 1).ToArray());
    }
    RunCommand();
  }


  //-----------------------------------------
  //--- CommandProcessor.CheckAndUpdateVerb ---
  //-----------------------------------------
  public void CheckAndUpdateVerb(string inVerb)
  {
    ValidCommands verb = gameData.GetValidCommandByTypedString(inVerb.Trim());
    ForceExamine();
    if (verb != ValidCommands.Unknown)
    {
      CurrentVerb = gameData.GetValidCommandString(verb);
      Temp_CommandLine = CurrentVerb;
    }
  }


  //-------------------------------------------
  //--- CommandProcessor.CheckAndUpdateObject ---
  //-------------------------------------------
  /// <summary>
  /// A clicked object shows in the command line; committed, it is kept and the command runs once
  /// it is complete. With no verb the object is examined; Use waits for the object after its
  /// joiner.
  /// </summary>
  public void CheckAndUpdateObject(IThing inThing, bool inCommit)
  {
    string verb = String.IsNullOrEmpty(CurrentVerb) ? gameData.GetValidCommandString(ValidCommands.Examine) : CurrentVerb;
    bool use = gameData.GetValidCommandByTypedString(verb) == ValidCommands.Use;
    bool second = use && (tFirstThing != null);
    IThing first = second ? tFirstThing : inThing;
    IThing last = second ? inThing : null;
    Temp_CommandLine = verb + " " + first.GetName() + (use ? " " + Word(DefaultResponseKeys.CommandOnJoinerFull) : "") + (second ? " " + last.GetName() : "");
    if (inCommit)
    {
      CurrentVerb = verb;
      tFirstThing = first;
      tLastThing = last;
      if (!use || second)
      {
        RunCommand();
      }
    }
  }


  //-----------------------------------------
  //--- CommandProcessor.CheckAndUpdateNoun ---
  //-----------------------------------------
  /// <summary>
  /// A word clicked in the text, with the words either side of it for two-word names. A direction
  /// clicked with no verb moves.
  /// </summary>
  public void CheckAndUpdateNoun(string inWord, string inPriorWord, string inNextWord, bool inCommit)
  {
    ValidDirections direction = gameData.GetValidDirectionByTypedString(inWord, false);
    if (String.IsNullOrEmpty(CurrentVerb) && (direction != ValidDirections.Unknown))
    {
      Temp_CommandLine = inWord;
      if (inCommit)
      {
        Move(direction);
      }
      return;
    }
    CheckAndUpdateObject(FindThing(new string[] { inWord }, new string[] { inPriorWord, inWord }, new string[] { inWord, inNextWord }), inCommit);
  }


  //-----------------------------------
  //--- CommandProcessor.ForceExamine ---
  //-----------------------------------
  public void ForceExamine()
  {
    CurrentVerb = String.Empty;
    Temp_CommandLine = String.Empty;
    tFirstThing = null;
    tLastThing = null;
  }


  //--------------------------------
  //--- CommandProcessor.GetAHint ---
  //--------------------------------
  /// <summary>
  /// The response numbered as the first hint, in id order, whose conditions hold.
  /// </summary>
  public void GetAHint()
  {
    ForceExamine();
    foreach (UInt16 id in gameData.Hints.Keys.OrderBy(id => id))
    {
      if (gameData.Hints[id].IsSatisfied(gameData))
      {
        Output(gameData.Responses[id]);
        return;
      }
    }
    Output(Word(DefaultResponseKeys.NoHintAvailable));
  }


  //----------------------------
  //--- CommandProcessor.Move ---
  //----------------------------
  private void Move(ValidDirections inDirection)
  {
    Dictionary<ValidDirections, UInt16> exits = gameData.GetCurrentExits();
    if (!exits.ContainsKey(inDirection))
    {
      Fail(Word(DefaultResponseKeys.DirectionBlockedError));
    }
    else if (RefreshInterface != null)
    {
      RefreshInterface(exits[inDirection]);
    }
  }


  //------------------------------------
  //--- CommandProcessor.RunCommand ---
  //------------------------------------
  private void RunCommand()
  {
    ValidCommands verb = gameData.GetValidCommandByTypedString(CurrentVerb);
    string error = NotFound(tFirstThing) ?? NotFound(tLastThing);
    if (error != null)
    {
      Fail(error);
    }
    else if (tLastThing != null)
    {
      Output(UseOn(verb));
    }
    else if (tFirstThing is Door)
    {
      Output(DoorCommand(verb, (Door)tFirstThing));
    }
    else if (IsKeyRing(tFirstThing))
    {
      List<int> keys = gameData.NonFixedItems.Values.Where(i => i.GetLocation() == (UInt16)SpecialLocation.KeyRing).Select(i => (int)i.GetID()).ToList();
      Output((verb == ValidCommands.Examine) ? gameData.GetExamineKeyText(keys) : Word(DefaultResponseKeys.NoSenseError));
    }
    else
    {
      Output(ItemCommand(verb, (Item)tFirstThing));
    }
  }


  //-----------------------------------
  //--- CommandProcessor.ItemCommand ---
  //-----------------------------------
  /// <summary>
  /// Take and Drop move non-fixed items; then the item's own response for the verb, else the
  /// default one, and its special for the verb.
  /// </summary>
  private string ItemCommand(ValidCommands inVerb, Item inItem)
  {
    NonFixedItem carriable = inItem as NonFixedItem;
    string response = null;
    UInt16 number;
    if ((carriable != null) && (inVerb == ValidCommands.Take))
    {
      if (carriable.IsNonFixedItemInInventory(true))
      {
        return Word(DefaultResponseKeys.AlreadyCarryingError);
      }
      // A key goes on the key ring.
      carriable.SetLocation((UInt16)(carriable.GetIsAKey() ? SpecialLocation.KeyRing : SpecialLocation.Inventory));
      gameData.CompleteWalkthroughSteps(WalkthroughType.TakeItem, carriable.GetID());
      response = carriable.GetIsAKey() ? Word(DefaultResponseKeys.KeyTakeResponse) : null;
    }
    if ((carriable != null) && (inVerb == ValidCommands.Drop))
    {
      if (!carriable.IsNonFixedItemInInventory(true))
      {
        return Word(DefaultResponseKeys.AlreadyDroppedError);
      }
      // Some items can be dropped nowhere, others not at the locations of their list.
      if (carriable.GetPreventDropAll() || (carriable.GetPreventDrop() && carriable.GetPreventDropList().Contains(gameData.CurrentLocation)))
      {
        return gameData.Responses[carriable.GetPreventDropResponseNumber()];
      }
      carriable.SetLocation(gameData.CurrentLocation);
    }
    if ((response == null) && inItem.GetActionResponseNumber().TryGetValue(inVerb, out number) && (number != 0))
    {
      response = gameData.Responses[number];
    }
    if (response == null)
    {
      response = gameData.GetDefaultResponseByCommand(inVerb, inItem.GetItemType());
    }
    if (inItem.GetSpecialToPerform().TryGetValue(inVerb, out number) && (number != 0))
    {
      gameData.Specials[number].Execute(gameData);
    }
    return response;
  }


  //-----------------------------------
  //--- CommandProcessor.DoorCommand ---
  //-----------------------------------
  private string DoorCommand(ValidCommands inVerb, Door inDoor)
  {
    NonFixedItem key;
    bool keyCarried = gameData.NonFixedItems.TryGetValue(inDoor.GetItemKey(), out key) && key.IsNonFixedItemInInventory(true);
    switch (inVerb)
    {
      case ValidCommands.Examine:
        return (inDoor.GetExamineResponse() != 0) ? gameData.Responses[inDoor.GetExamineResponse()] : Word(DefaultResponseKeys.StandardDoorExamine);
      case ValidCommands.Take:
        return Word(DefaultResponseKeys.TakeDoorError);
      case ValidCommands.Enter:
        return Word(DefaultResponseKeys.EnterDoorError);
      case ValidCommands.Move:
        return Word(DefaultResponseKeys.MoveDoorError);
      case ValidCommands.Open:
        return ChangeDoor(inDoor, DoorState.Closed, DoorState.Open, DefaultResponseKeys.OpenDoorAlreadyOpen, DefaultResponseKeys.DoorNowOpen, DefaultResponseKeys.OpenDoorLockedError, DefaultResponseKeys.OpenDoorStuckError);
      case ValidCommands.Close:
        return ChangeDoor(inDoor, DoorState.Open, DoorState.Closed, DefaultResponseKeys.DoorNowClosed, DefaultResponseKeys.CloseDoorAlreadyClosedError, DefaultResponseKeys.CloseDoorLockedError, DefaultResponseKeys.CloseDoorStuckError);
      case ValidCommands.Lock:
      case ValidCommands.Unlock:
        bool locking = inVerb == ValidCommands.Lock;
        if (!inDoor.GetHasLock())
        {
          return Word(DefaultResponseKeys.NoLockOnDoorError);
        }
        if (!keyCarried && (inDoor.GetState() == (locking ? DoorState.Closed : DoorState.Locked)))
        {
          return Word(DefaultResponseKeys.NoKeyThatFitsError);
        }
        return locking
          ? ChangeDoor(inDoor, DoorState.Closed, DoorState.Locked, DefaultResponseKeys.CantLockDoorError, DefaultResponseKeys.LockDoorNowLocked, DefaultResponseKeys.LockDoorAlreadyLockedError, DefaultResponseKeys.CantLockDoorError)
          : ChangeDoor(inDoor, DoorState.Locked, DoorState.Closed, DefaultResponseKeys.UnlockDoorIsntLockedError, DefaultResponseKeys.UnlockDoorIsntLockedError, DefaultResponseKeys.UnlockDoorNowUnlocked, DefaultResponseKeys.UnlockDoorIsntLockedError);
      default:
        return Word(DefaultResponseKeys.NoSenseError);
    }
  }


  //----------------------------------
  //--- CommandProcessor.ChangeDoor ---
  //----------------------------------
  /// <summary>
  /// Moves the door from inFrom to inTo when it is in inFrom. The answer is the one given for the
  /// state the door was in: Open, Closed, Locked, Stuck.
  /// </summary>
  private string ChangeDoor(Door inDoor, DoorState inFrom, DoorState inTo, params DefaultResponseKeys[] inAnswers)
  {
    DoorState state = inDoor.GetState();
    if (state == inFrom)
    {
      inDoor.SetState(inTo);
    }
    return Word(inAnswers[(int)state - 1]);
  }


  //-----------------------------
  //--- CommandProcessor.UseOn ---
  //-----------------------------
  /// <summary>
  /// Use X on Y: a key unlocks its door, and otherwise Y's own Use response and special run.
  /// </summary>
  private string UseOn(ValidCommands inVerb)
  {
    Door door = tLastThing as Door;
    NonFixedItem key = tFirstThing as NonFixedItem;
    Item target = tLastThing as Item;
    if (inVerb != ValidCommands.Use)
    {
      return Word(DefaultResponseKeys.NoSenseError);
    }
    if (tFirstThing == tLastThing)
    {
      return Word(DefaultResponseKeys.UseItemOnSelfError);
    }
    if ((door != null) && IsKeyRing(tFirstThing))
    {
      return Word(DefaultResponseKeys.UseKeyRingOnDoorError);
    }
    if ((door != null) && (key != null) && key.GetIsAKey())
    {
      return (key.GetID() == door.GetItemKey()) ? DoorCommand(ValidCommands.Unlock, door) : Word(DefaultResponseKeys.NoKeyThatFitsError);
    }
    if ((target != null) && (target.GetActionResponseNumber().ContainsKey(ValidCommands.Use) || target.GetSpecialToPerform().ContainsKey(ValidCommands.Use)))
    {
      return ItemCommand(ValidCommands.Use, target);
    }
    return Word(DefaultResponseKeys.NoEffectError);
  }


  //---------------------------------
  //--- CommandProcessor.FindThing ---
  //---------------------------------
  /// <summary>
  /// The item here or carried, or the door here, that best matches any of the phrases; the first
  /// phrase is what was typed. A tie gives a MultipleItems, no match an UnknownItem; with nothing
  /// else matching, the Key and Keys words name the key ring.
  /// </summary>
  private IThing FindThing(params string[][] inPhrases)
  {
    List<IThing> things = new List<IThing>();
    things.AddRange(gameData.NonFixedItems.Values.Where(i => i.IsItemAtLocation(gameData.CurrentLocation) || i.IsNonFixedItemInInventory(true)));
    things.AddRange(gameData.FixedItems.Values.Where(i => i.IsItemAtLocation(gameData.CurrentLocation) && !i.GetIsHidden()));
    foreach (Door door in gameData.Doors.Values)
    {
      if (door.GetVisible() && (DoorDirection(door) != ValidDirections.Unknown))
      {
        door.SetName(gameData.GetDoorDirectionString(DoorDirection(door)));
        things.Add(door);
      }
    }

    MatchType best = MatchType.NoMatchAtAll;
    List<IThing> found = new List<IThing>();
    foreach (string[] phrase in inPhrases)
    {
      foreach (IThing thing in things)
      {
        MatchType match = (thing is Door) ? MatchDoor(phrase, (Door)thing) : MatchName(phrase, thing.GetName());
        if (match < best)
        {
          best = match;
          found.Clear();
        }
        if ((match == best) && (match != MatchType.NoMatchAtAll) && !found.Contains(thing))
        {
          found.Add(thing);
        }
      }
    }

    string typed = String.Join(" ", inPhrases[0]);
    if (found.Count == 1)
    {
      return found[0];
    }
    if (found.Count > 1)
    {
      return new MultipleItems(found.Select(t => t.GetName()).ToList(), typed);
    }
    UnknownItem unknown = new UnknownItem(typed);
    if (Same(typed, Word(DefaultResponseKeys.SingleWordKey)) || Same(typed, Word(DefaultResponseKeys.SingleWordKeys)))
    {
      unknown.SetID((UInt16)SpecialItem.KeyRing);
    }
    return unknown;
  }


  //---------------------------------
  //--- CommandProcessor.MatchName ---
  //---------------------------------
  /// <summary>
  /// How well one or two words name the item: whole words before their first letters, two words
  /// before one.
  /// </summary>
  private static MatchType MatchName(string[] inWords, string inName)
  {
    string[] name = inName.Split(' ');
    MatchType match = MatchType.NoMatchAtAll;
    if ((inWords.Length == 2) && (name.Length == 2))
    {
      if (Same(inWords[0], name[0]) && Same(inWords[1], name[1]))
      {
        match = MatchType.TwoToTwoFull;
      }
      else if (Starts(name[0], inWords[0]) && Starts(name[1], inWords[1]))
      {
        match = MatchType.TwoToTwoPartial;
      }
    }
    if (inWords.Length == 1)
    {
      foreach (string word in name)
      {
        MatchType wordMatch = MatchType.NoMatchAtAll;
        if (Same(word, inWords[0]))
        {
          wordMatch = (name.Length == 1) ? MatchType.OneToOneFull : MatchType.OneToTwoFull;
        }
        else if (Starts(word, inWords[0]))
        {
          wordMatch = (name.Length == 1) ? MatchType.OneToOnePartial : MatchType.OneToTwoPartial;
        }
        if (wordMatch < match)
        {
          match = wordMatch;
        }
      }
    }
    return match;
  }


  //---------------------------------
  //--- CommandProcessor.MatchDoor ---
  //---------------------------------
  /// <summary>
  /// The Door word alone, or with the direction of the door's side here.
  /// </summary>
  private MatchType MatchDoor(string[] inWords, Door inDoor)
  {
    string doorWord = Word(DefaultResponseKeys.SingleWordDoor);
    if ((inWords.Length == 1) && Same(inWords[0], doorWord))
    {
      return MatchType.OneToOneFull;
    }
    if ((inWords.Length == 2) && (Same(inWords[0], doorWord) || Same(inWords[1], doorWord))
      && (gameData.GetValidDirectionByTypedString(Same(inWords[0], doorWord) ? inWords[1] : inWords[0], gameSettings.GetEnableSingleLetterDirectionMoves()) == DoorDirection(inDoor)))
    {
      return MatchType.TwoToTwoFull;
    }
    return MatchType.NoMatchAtAll;
  }


  //-------------------------------------
  //--- CommandProcessor.DoorDirection ---
  //-------------------------------------
  /// <summary>
  /// The direction the door lies in from the current location; Unknown when it is not here.
  /// </summary>
  private ValidDirections DoorDirection(Door inDoor)
  {
    if (inDoor.GetPrimaryLocation() == gameData.CurrentLocation)
    {
      return inDoor.GetPrimaryDirection();
    }
    return (inDoor.GetSecondaryLocation() == gameData.CurrentLocation) ? inDoor.GetSecondaryDirection() : ValidDirections.Unknown;
  }


  //--------------------------------
  //--- CommandProcessor.NotFound ---
  //--------------------------------
  /// <summary>
  /// The error for an object that names nothing here, or more than one thing; null otherwise.
  /// </summary>
  private string NotFound(IThing inThing)
  {
    if (inThing is MultipleItems)
    {
      return gameData.GetMultipleMatchErrorString(((MultipleItems)inThing).GetMultipleNames(), inThing.GetName(), CurrentVerb);
    }
    if ((inThing is UnknownItem) && !IsKeyRing(inThing))
    {
      return Word(DefaultResponseKeys.UnknownItemActionError).Replace("[OBJECT]", inThing.GetName());
    }
    return null;
  }


  //------------------------------
  //--- CommandProcessor.Output ---
  //------------------------------
  /// <summary>
  /// Hands the response, split into paragraphs at '<', to the listener and ends the command.
  /// </summary>
  private void Output(string inText)
  {
    CommandLineOutput = inText.Split('<');
    if (CreateCommandLineOutput != null)
    {
      CreateCommandLineOutput();
    }
    ForceExamine();
  }


  //----------------------------
  //--- CommandProcessor.Fail ---
  //----------------------------
  /// <summary>
  /// A command that could not be made: the error is reported and shown.
  /// </summary>
  private void Fail(string inError)
  {
    if (ClearMainTextBlock != null)
    {
      ClearMainTextBlock(inError);
    }
    Output(inError);
  }


  //--- Helpers ---
  private string Word(DefaultResponseKeys inKey) { return gameData.GetDefaultResponse(inKey); }
  private static bool IsKeyRing(IThing inThing) { return (inThing is UnknownItem) && (inThing.GetID() == (UInt16)SpecialItem.KeyRing); }
  private static bool Same(string inA, string inB) { return String.Equals(inA, inB, StringComparison.OrdinalIgnoreCase); }
  private static bool Starts(string inWord, string inTyped) { return (inTyped.Length >= Constants.MINIMUMPARTIALCOMMANDLENGTH) && inWord.StartsWith(inTyped, StringComparison.OrdinalIgnoreCase); }
};
