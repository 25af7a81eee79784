/*
 * Checks the engine's rules and failure paths one case at a time: the loader's signature check,
 * best-fit naming of objects, door replies in each state, two-object use, items that can't be
 * dropped, the single-letter setting, each kind of special run directly through Trigger, bad saves
 * and autosaves, debug words and the local data file. Most tests start from a fresh Game and
 * change state directly through its Data before typing, so each case starts from one known state.
 * Triggers are built in code with ids that touch the shipped locations, items and doors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraleVan;
using DraleVan.UserHelp;
using Xunit;

namespace DraleVan.Tests
{
  /// <summary>
  /// The rules, branches and error paths the jobs rest on.
  /// </summary>
  public class RuleTests
  {
    [Fact]
    public void LoaderRefusesDataWithoutTheSignature()
    {
      // Creating a Game first sets the working folder the data file is read from.
      Game game = new Game();
      GameState state = new GameState();
      // The same file passed as save data does not open with the key, so the call returns false
      // and no location is added.
      Assert.False(state.CreateKeyMetadata(File.ReadAllBytes("948923739en"), File.ReadAllBytes("948923739en"), "948923688", false));
      Assert.Empty(state.Locations);
      // With working data set, an empty save array is accepted.
      Assert.True(new GameState().CreateKeyMetadata(new byte[0], File.ReadAllBytes("948923739en"), "948923688", true));
    }

    [Fact]
    public void ObjectsMatchByBestFit()
    {
      Game game = new Game();
      // A misspelt or partial word matches when it fits one object best; "bras key" and "tab"
      // succeed, "ta" does not.
      Assert.EndsWith("\nA small brass key.", game.Type("examine bras key"));
      Assert.EndsWith("\nA sturdy old table. It looks as if it has been moved before.", game.Type("examine tab"));
      Assert.EndsWith("\nYou see no ta here.", game.Type("examine ta"));
      Assert.EndsWith("\nYou see no secret panel here.", game.Type("examine secret panel"));
      // A word shared by two candidates gets a question naming both.
      Assert.EndsWith("\n\"examine book\" could mean more than one thing. Did you mean examine red book or examine blue book?", game.Type("examine book"));
      Assert.EndsWith("\nA small brass key.", game.Type("examine key"));
      // The key was never taken, so the ring is empty, while "examine key" still finds it in the
      // hall.
      Assert.EndsWith("\nYou have 0 keys on your key ring.", game.Type("examine keys"));
      Assert.EndsWith("\nThat makes no sense.", game.Type("take keys"));
      Assert.Contains("could mean more than one thing", game.Type("examine door"));
      Assert.EndsWith("\nThe door is already open.", game.Type("open door north"));
      Assert.EndsWith("\nThe door is locked.", game.Type("open e door"));
      // A verb alone waits for its object.
      Assert.Equal("", game.Type("take"));
      // The verb stays on the command line, so the next typed text completes it.
      Assert.Equal("take", game.Engine.GetCommandLineText());
      Assert.Equal(">948924278take red book\nTaken.", game.Type("red book"));
    }

    [Theory]
    [InlineData("open", DoorState.Closed, "The door is now open.", DoorState.Open)]
    [InlineData("open", DoorState.Open, "The door is already open.", DoorState.Open)]
    [InlineData("open", DoorState.Stuck, "The door is stuck.", DoorState.Stuck)]
    [InlineData("close", DoorState.Closed, "The door is already closed.", DoorState.Closed)]
    [InlineData("close", DoorState.Locked, "The door is already closed and locked.", DoorState.Locked)]
    [InlineData("lock", DoorState.Open, "You can't lock the door as it is.", DoorState.Open)]
    [InlineData("lock", DoorState.Locked, "The door is already locked.", DoorState.Locked)]
    [InlineData("lock", DoorState.Closed, "The door is now locked.", DoorState.Locked)]
    [InlineData("unlock", DoorState.Closed, "The door isn't locked.", DoorState.Closed)]
    [InlineData("take", DoorState.Closed, "You can't take a door.", DoorState.Closed)]
    [InlineData("enter", DoorState.Open, "You can't walk into a door.", DoorState.Open)]
    [InlineData("move", DoorState.Closed, "The door won't move.", DoorState.Closed)]
    [InlineData("climb", DoorState.Closed, "That makes no sense.", DoorState.Closed)]
    public void DoorsAnswerByState(string inVerb, DoorState inState, string inAnswer, DoorState inNewState)
    {
      // Each row takes the key first so lock and unlock have it, then sets door 1's state
      // directly, types the verb on the east door and checks the reply and the new state. In every
      // row the north door has no lock.
      Game game = new Game();
      game.Type("take brass key");
      game.Data.Doors[1].SetState(inState);
      Assert.EndsWith("\n" + inAnswer, game.Type(inVerb + " east door"));
      Assert.Equal(inNewState, game.Data.Doors[1].GetState());
      Assert.EndsWith("\nThe door has no lock.", game.Type("lock north door"));
    }

    [Fact]
    public void UseNeedsTwoDifferentObjects()
    {
      Game game = new Game();
      // Use needs two different objects: the same one twice, a missing target or a missing first
      // object each gets its own reply, and "on" makes no sense with take.
      Assert.EndsWith("\nYou can't use something on itself.", game.Type("use note on note"));
      Assert.EndsWith("\nUse it on what?", game.Type("use note on"));
      Assert.EndsWith("\nUse it on what?", game.Type("use on table"));
      Assert.EndsWith("\nThat has no effect.", game.Type("use note on east door"));
      Assert.EndsWith("\nYou have no key that fits.", game.Type("use brass key on east door"));
      Assert.EndsWith("\nThat makes no sense.", game.Type("take note on table"));
      game.Type("n", "take lamp", "s");
      // Once the lamp is held, using the note on it gives the same reply as "use lamp".
      Assert.EndsWith("\nThe lamp shines brighter.", game.Type("use note on lamp"));
    }

    [Fact]
    public void SomeItemsCannotBeDropped()
    {
      Game game = new Game();
      // The note can never be dropped; the lamp can't be dropped in the boat but can be in the
      // garden.
      Assert.EndsWith("\nYou keep hold of the note.", game.Type("drop note"));
      game.Type("n", "take lamp", "e");
      Assert.EndsWith("\nThe lamp would get wet in the boat.", game.Type("drop lamp"));
      game.Type("w");
      Assert.EndsWith("\nDropped.", game.Type("drop lamp"));
      Assert.Equal(new[] { "note" }, game.Engine.GetInventoryStrings());
    }

    [Fact]
    public void SingleLetterMovesFollowTheSetting()
    {
      Game game = new Game();
      game.Engine.GameSettings.EnableSingleLetterDirectionMoves(false);
      // With single letters off, "n" is not understood, but an abbreviation still moves.
      Assert.EndsWith("\nI don't understand \"n\".", game.Type("n"));
      Assert.StartsWith("A small garden", game.Type("nor"));
    }

    [Fact]
    public void ChangeMapRepointsTheExitAndItsDoors()
    {
      Game game = new Game();
      // Re-pointing the hall's east exit to location 6 also moves door 1's second side to 6, while
      // the cellar's west exit still leads to 1.
      new Trigger(9, new List<ISpecial> { new ChangeMapSpecial(1, ValidDirections.East, 6) }).Execute(game.Data);
      Assert.Equal(6, game.Data.Locations[1].EastExit);
      Assert.Equal(6, game.Data.Doors[1].GetSecondaryLocation());
      Assert.Equal(1, game.Data.Locations[5].WestExit);
    }

    [Fact]
    public void AConditionStopsTheSpecialsAfterIt()
    {
      Game game = new Game();
      // held's rectangle corners come in reverse order and still form the rectangle on map 1;
      // failed asks about map 2. failed stops at its condition, so location 7 stays unvisited and
      // Triggered stays false, while held runs special 1, marking location 4 and completing a
      // walkthrough step.
      Trigger held = new Trigger(3, new List<ISpecial> { new IsItemSomewhereSpecial(33, 1, 60, 30, 40, 10), new ContinueAnotherSpecialSpecial(1) });
      Trigger failed = new Trigger(8, new List<ISpecial> { new IsItemSomewhereSpecial(33, 2, 40, 10, 60, 30), new BeenAtLocationSpecial(7, true) });
      failed.Execute(game.Data);
      Assert.False(failed.Triggered);
      Assert.False(game.Data.Locations[7].BeenAt);
      held.Execute(game.Data);
      Assert.True(held.Triggered);
      Assert.True(game.Data.Locations[4].BeenAt);
      Assert.True(game.Data.WalkthroughList[3].GetCompleted());
    }

    [Fact]
    public void SpecialsAddAndDeleteFixedLocations()
    {
      Game game = new Game();
      // The three specials run in order; with location 1's BeenAt cleared, LookAround prints the
      // long opening text instead of the short one.
      new Trigger(9, new List<ISpecial> { new AddFixedLocationSpecial(23, 1), new DeleteFixedLocationsSpecial(2), new BeenAtLocationSpecial(1, false) }).Execute(game.Data);
      Assert.Equal(new ushort[] { 1 }, game.Data.FixedItems[23].GetLocations());
      Assert.False(game.Data.Locations[1].BeenAt);
      Assert.StartsWith("You stand in a dusty hall.", game.Run(game.Engine.LookAround));
    }

    [Fact]
    public void ABadSaveLeavesTheFreshGame()
    {
      Game game = new Game();
      game.Type("take key", "unlock east door");
      // The three-byte save is refused, and the game is left fresh: the door is locked and the key
      // is back at location 1, although both had changed.
      Assert.False(game.Engine.LoadGame(new byte[] { 1, 2, 3 }));
      Assert.Equal(DoorState.Locked, game.Data.Doors[1].GetState());
      Assert.Equal(1, game.Data.NonFixedItems[30].GetLocation());
    }

    [Fact]
    public void ADamagedAutosaveGivesNoBlocks()
    {
      Game game = new Game();
      // Seven bytes that are no valid autosave give an empty list rather than an exception; the
      // file is deleted afterwards.
      File.WriteAllBytes(Constants.TEXTAUTOSAVEFILENAME, new byte[] { 2, 8, 0, 0, 0, 0, 65 });
      Assert.Empty(new FileHelper().GetSavedTextBlocks());
      new FileHelper().DeleteAutoSaved();
    }

    [Fact]
    public void DebugDoorsWordListsEveryDoor()
    {
      Game game = new Game();
      game.Engine.GameSettings.SetDebugMode(true);
      // Both doors appear: east and locked first, then north and open.
      Assert.Equal("9489234691948923481east948923447locked" + "9489234692948923402north948923447open", game.Type("948923510"));
    }

    [Fact]
    public void DebugWordsWithUnknownNumbersFallThrough()
    {
      Game game = new Game();
      game.Engine.GameSettings.SetDebugMode(true);
      // A debug word whose number names nothing falls through to the normal not-understood reply.
      Assert.EndsWith("\nI don't understand \"948923626 999\".", game.Type("948923626 999"));
      Assert.EndsWith("\nI don't understand \"948923636 999\".", game.Type("948923636 999"));
      // A hint whose conditions name a special and an item that don't exist is not satisfied, and
      // checking it doesn't throw.
      Hint hint = new Hint(1, new HintItemIsSpecialDone(99, false), HintJoiner.Or, new HintItemIsItemAtLocation(99, 1), 0);
      Assert.False(hint.IsSatisfied(game.Data));
    }

    [Fact]
    public void AFreshLocalDataFileIsASuccess()
    {
      // This test creates no Game, so it sets the folder itself; an unknown language returns false
      // and leaves the existing file.
      Directory.SetCurrentDirectory(AppContext.BaseDirectory);
      File.Delete("948923525");
      Assert.True(new FileHelper().CreateLocalDataFile(false, "en"));
      Assert.True(File.Exists("948923525"));
      Assert.False(new FileHelper().CreateLocalDataFile(true, "xx"));
      Assert.True(File.Exists("948923525"));
    }

    [Fact]
    public void DirectionListEndsWithTheLastDirection()
    {
      Game game = new Game();
      // Directions come back in order, ending with down.
      Assert.Equal(new[] { "north", "south", "east", "west", "up", "down" }, game.Data.ValidDirectionsToArray());
    }
  }
}
