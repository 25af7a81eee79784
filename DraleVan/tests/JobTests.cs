/*
 * Plays the shipped game through the Game helper, one test for each player-facing job: moving,
 * item verbs, doors and keys, clicked commands, cancelling, hints, specials, the walkthrough, the
 * ending, map data, interface lists, saving, debug words and the text autosave. Each test builds a
 * fresh Game that moves to the output folder and starts a new game, so no play state passes
 * between tests. Type and Run return only the lines printed for the last command or call. Expected
 * texts therefore follow the shipped data files, and Solution gives the route from start to vault.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraleVan;
using Xunit;

namespace DraleVan.Tests
{
  /// <summary>
  /// One test a job, through Engine as the example plays it.
  /// </summary>
  public class JobTests
  {
    // The way from the start to the end of the shipped game.
    private static readonly string[] Solution =
    {
      "n", "take lamp", "s", "take brass key", "unlock east door", "open east door", "e", "e", "drop lamp", "move rubble", "d"
    };

    [Fact]
    public void StartingShowsStoryItemsDoorsExitsAndVehicle()
    {
      // Printed holds exactly what StartNewGame printed, collected by the Game constructor, which
      // is why five lines and no more are expected.
      Game game = new Game();
      Assert.Equal("You stand in a dusty hall.", game.Printed[0]);
      Assert.Equal("A heavy door leads east, and the garden lies to the north.", game.Printed[1]);
      Assert.Equal("You see a brass key, a red book, a blue book and an old table.", game.Printed[2]);
      Assert.Equal("There is a closed door to the east and an open door to the north.", game.Printed[3]);
      Assert.Equal("Exits: north.", game.Printed[4]);
      Assert.Equal(5, game.Printed.Count);
      // Type returns only the last command's output: "e" from the garden enters the rowing boat,
      // whose vehicle line comes after the exits.
      Assert.EndsWith("Exits: west.\nYou are in the rowing boat; you can climb out to the west.", game.Type("n", "e"));
    }

    [Fact]
    public void MovingGoesThroughExits()
    {
      Game game = new Game();
      // Full words and abbreviations both move; "go sou" is matched to south.
      Assert.StartsWith("A small garden", game.Type("north"));
      Assert.StartsWith("The dusty hall.", game.Type("go sou"));
      // A direction with no exit prints a refusal and leaves the player at location 1.
      Assert.Equal(">948924278w\nYou can't go that way.", game.Type("w"));
      Assert.Equal(1, game.Engine.GetCurrentLocationNumber());
    }

    [Fact]
    public void ItemsAnswerEachVerb()
    {
      Game game = new Game();
      game.Type("n");
      // Only the last command's lines are returned, and they begin with its echo, so EndsWith
      // checks just the reply.
      Assert.EndsWith("\nAn oil lamp, brightly lit.", game.Type("examine lamp"));
      Assert.EndsWith("\nTaken.", game.Type("take lamp"));
      // The taken lamp joins the note the player starts with.
      Assert.Equal(new[] { "lamp", "note" }, game.Engine.GetInventoryStrings());
      Assert.EndsWith("\nYou already have that.", game.Type("take lamp"));
      Assert.EndsWith("\nThe lamp shines brighter.", game.Type("use lamp"));
      Assert.EndsWith("\nDropped.", game.Type("drop lamp"));
      Assert.EndsWith("\nYou aren't carrying that.", game.Type("drop lamp"));
      // The well is a fixed item; every verb gets its own reply, and take and move leave it where
      // it is.
      Assert.EndsWith("\nThe walls of the well are too smooth.", game.Type("climb well"));
      Assert.EndsWith("\nYou can't get into that.", game.Type("enter well"));
      Assert.EndsWith("\nYou aren't in that.", game.Type("exit well"));
      Assert.EndsWith("\nIt won't come loose.", game.Type("take well"));
      Assert.EndsWith("\nIt is too heavy to move.", game.Type("move well"));
    }

    [Fact]
    public void DoorsOpenWithTheirKey()
    {
      Game game = new Game();
      // Without the key the locked door refuses; the key then goes on a key ring, which "examine
      // keys" lists.
      Assert.EndsWith("\nYou have no key that fits.", game.Type("unlock east door"));
      Assert.EndsWith("\nYou put the key on your key ring.", game.Type("take brass key"));
      Assert.Equal(">948924278examine keys\nYou have 1 key on your key ring:\n a brass key.", game.Type("examine keys"));
      Assert.EndsWith("\nThe door is now unlocked.", game.Type("unlock east door"));
      Assert.EndsWith("\nThe door is now open.", game.Type("open east door"));
      Assert.StartsWith("A damp cellar.", game.Type("e"));
      // From the cellar the same door is the west door, and "close door" resolves without naming a
      // side.
      Assert.EndsWith("\nThe door is now closed.", game.Type("close door"));
      Assert.EndsWith("\nThe door is now locked.", game.Type("lock west door"));
      // Naming the whole ring asks which key, while naming the brass key unlocks.
      Assert.EndsWith("\nName the key you want to use.", game.Type("use keys on door"));
      Assert.EndsWith("\nThe door is now unlocked.", game.Type("use brass key on door"));
      Assert.EndsWith("\nIt is a solid wooden door.", game.Type("examine door"));
    }

    [Fact]
    public void ClicksBuildAndRunTheCommand()
    {
      Game game = new Game();
      int changes = 0;
      int completes = 0;
      game.Engine.CommandLineChanged += () => changes++;
      game.Engine.CommandComplete += () => completes++;
      // An inventory click with no verb chosen puts a prompt on the command line rather than a
      // command.
      game.Engine.InputInventoryClicked("note");
      Assert.Equal("Choose a verb first.", game.Engine.GetCommandLineText());

      game.Engine.InputClickedVerb("take");
      // A click with false only fills the command line; the key stays at location 1 until the same
      // click with true runs the command.
      game.Engine.InputMainTextClicked("key", "brass", "red", false);
      Assert.Equal("take brass key", game.Engine.GetCommandLineText());
      Assert.Equal(1, game.Data.NonFixedItems[30].GetLocation());
      Assert.Equal(">948924278take brass key\nYou put the key on your key ring.", game.Run(() => game.Engine.InputMainTextClicked("key", "brass", "red", true)));
      Assert.Equal("", game.Engine.GetCommandLineText());
      // Counted since the handlers were added: five command-line changes and one completed
      // command.
      Assert.Equal(5, changes);
      Assert.Equal(1, completes);

      // A noun clicked with no verb is examined.
      Assert.EndsWith("\nA red book about boats.", game.Run(() => game.Engine.InputMainTextClickedBySelection("You see a red book and a blue book.", 14, true)));

      // With use chosen, the inventory click turns the line into a two-object command; Offset 14
      // above is the 'b' of the first "book", after "red", and the red book is examined.
      game.Engine.InputClickedVerb("use");
      game.Engine.InputInventoryClicked("note");
      Assert.Equal("use note on...", game.Engine.GetCommandLineText());
      Assert.Equal(">948924278use note on old table\nThat has no effect.", game.Run(() => game.Engine.InputMainTextClicked("table", "old", "", true)));
    }

    [Fact]
    public void CancelLookAroundAndReplayStory()
    {
      Game game = new Game();
      game.Engine.InputClickedVerb("take");
      game.Engine.CancelCommand();
      // Cancelling clears the chosen verb, so the next typed word stands alone and is not
      // understood.
      Assert.Equal("", game.Engine.GetCommandLineText());
      Assert.EndsWith("\nI don't understand \"lamp\".", game.Type("lamp"));
      // LookAround prints the short description, and ReplayStoryAtThisLocation prints the long
      // opening text again.
      Assert.StartsWith("The dusty hall.\nYou see", game.Run(game.Engine.LookAround));
      Assert.StartsWith("You stand in a dusty hall.\nA heavy door", game.Run(game.Engine.ReplayStoryAtThisLocation));
    }

    [Fact]
    public void HintsFollowTheGame()
    {
      // Hints track progress: one before the key is taken, another after, none once in the cellar,
      // and a new one after the table is moved.
      Game game = new Game();
      Assert.Equal("Take the brass key from the hall.", game.Run(game.Engine.GetAHint));
      game.Type("take key");
      Assert.Equal("Unlock the east door of the hall with the brass key.", game.Run(game.Engine.GetAHint));
      game.Type("unlock east door", "open east door", "e");
      Assert.Equal("There is no hint for you just now.", game.Run(game.Engine.GetAHint));
      game.Type("w", "move table");
      Assert.Equal("Leave the lamp in the tunnel and move the rubble.", game.Run(game.Engine.GetAHint));
    }

    [Fact]
    public void SpecialsRunOnVisitsAndItemVerbs()
    {
      Game game = new Game();
      game.Type("n");
      // Visiting the garden also marks location 4 as visited, so a visit special reaches beyond
      // the location entered.
      Assert.Contains((ushort)4, game.Data.GetAllVisitedLocations());
      Assert.Contains("a cobweb", game.Type("s"));
      // Moving the table adds a down exit to the hall, and moving the rubble adds an up exit to
      // the tunnel; special 3 still stays untriggered on this path.
      Assert.EndsWith("\nYou drag the table aside.", game.Type("move table"));
      Assert.Contains("Exits: north and down.", game.Run(game.Engine.LookAround));
      Assert.StartsWith("A narrow tunnel", game.Type("d"));
      game.Type("move rubble");
      Assert.Contains("Exits: west and up.", game.Run(game.Engine.LookAround));
      Assert.False(game.Data.Specials[3].Triggered);
    }

    [Fact]
    public void WalkthroughStepsComplete()
    {
      Game game = new Game();
      Func<bool[]> done = () => game.Data.WalkthroughList.Values.Select(w => w.GetCompleted()).ToArray();
      // The first four moves end with the brass key taken, which completes only the first step.
      game.Type(Solution.Take(4).ToArray());
      Assert.Equal(new[] { true, false, false, false }, done());
      game.Type(Solution.Skip(4).Take(3).ToArray());
      Assert.Equal(new[] { true, true, false, false }, done());
      // The rest of Solution reaches the vault and completes the last two steps together.
      game.Type(Solution.Skip(7).ToArray());
      Assert.Equal(new[] { true, true, true, true }, done());
    }

    [Fact]
    public void ReachingTheVaultEndsTheGame()
    {
      Game game = new Game();
      // Ends counts EndOfGameReached, which stays at zero until the final move down.
      game.Type(Solution.Take(Solution.Length - 1).ToArray());
      Assert.Equal(0, game.Ends);
      Assert.StartsWith("You have found the vault!", game.Type("d"));
      Assert.Equal(1, game.Ends);
    }

    [Fact]
    public void MapCoordinatesAndVisitedLocations()
    {
      Game game = new Game();
      MapCoordinate here = game.Engine.GetCurrentLocationMapCoordinate();
      // These values come from the start location's LOCATION record: point 50,50 on map 1,
      // location 1, text box response 13.
      Assert.Equal(new[] { 50, 50, 1, 1, 13 }, new[] { here.YouAreHereX, here.YouAreHereY, here.MapNumber, here.LocationNumber, here.TextBoxResponseNumber }.Select(n => (int)n));
      Assert.Equal(40, here.BoxToDraw.X);
      Assert.Equal(6, here.TextBoxToDraw.Height);
      Assert.Equal(new ushort[] { 1, 2, 4, 5, 6, 7 }, game.Engine.GetAllLocationIDs());
      Assert.Equal(6, game.Engine.GetAllMapCoordinates().Count);
      // Six locations exist, but at the start only location 1's coordinate is returned for the
      // current location.
      Assert.Equal(new ushort[] { 1 }, game.Engine.GetAllMapCoordinatesByCurrentLoc().Select(c => c.LocationNumber));
      game.Type("n");
      Assert.Equal(new ushort[] { 1, 2, 4 }, game.Data.GetAllVisitedLocations());
      // After moving north, the previous coordinate is the hall's.
      Assert.Equal(1, game.Engine.GetPreviousLocationMapCoordinate().LocationNumber);
    }

    [Fact]
    public void ListsForTheInterface()
    {
      Game game = new Game();
      Assert.Equal("take drop examine enter open close use lock unlock exit move climb", String.Join(" ", game.Engine.GetValidCommandStrings()));
      Assert.Equal(new[] { "note" }, game.Engine.GetInventoryStrings());
      // The visible items list puts the table first, unlike the opening text, which lists the key
      // first.
      Assert.Equal(new[] { "old table", "brass key", "red book", "blue book" }, game.Engine.GetVisibleItemsStrings());
      Assert.Equal(new[] { "east door (locked)", "north door (open)" }, game.Engine.GetVisibleDoorsStrings());
      // GetCurrentExits gives only north, while GetVisibleDoorsAndExits also pairs East with the
      // locked door.
      Assert.Equal(new Dictionary<ValidDirections, ushort> { { ValidDirections.North, 2 } }, game.Engine.GetCurrentExits());
      Assert.Equal("North=north door (open) East=east door (locked)", String.Join(" ", game.Engine.GetVisibleDoorsAndExits().Select(p => p.Key + "=" + p.Value)));
      Assert.Equal(2, game.Engine.GetVisibleDoors().Count);
    }

    [Fact]
    public void SaveAndLoad()
    {
      Game game = new Game();
      // The save is taken in the cellar after the key, lamp, door and table moves, so every kind
      // of changed state checked below differs from a new game.
      game.Type("n", "take lamp", "s", "take brass key", "unlock east door", "open east door", "move table", "e");
      byte[] save = game.Engine.SaveGame();
      game.Engine.StartNewGame();
      // StartNewGame puts the player back at location 1 before the load.
      Assert.Equal(1, game.Engine.GetCurrentLocationNumber());
      Assert.True(game.Engine.LoadGame(save));
      Assert.Equal(5, game.Engine.GetCurrentLocationNumber());
      Assert.Equal(new[] { "lamp", "note" }, game.Engine.GetInventoryStrings());
      Assert.Equal(DoorState.Open, game.Data.Doors[1].GetState());
      Assert.True(game.Data.Specials[2].Triggered);
      // The table move re-pointed the hall's down exit to location 6.
      Assert.Equal(6, game.Data.Locations[1].DownExit);
      Assert.Equal(new ushort[] { 1 }, game.Data.FixedItems[22].GetLocations());
      Assert.True(game.Data.Locations[4].BeenAt);
      Assert.True(game.Data.WalkthroughList[2].GetCompleted());
      Assert.StartsWith("The dusty hall.", game.Type("w"));
    }

    [Fact]
    public void DebugWords()
    {
      Game game = new Game();
      // The debug word is not understood until debug mode is on.
      Assert.EndsWith("\nI don't understand \"948923788\".", game.Type("948923788"));
      game.Engine.GameSettings.SetDebugMode(true);
      Assert.Equal("North948923491" + "2948923501", game.Type("948923788"));
      // Followed by 5, the word prints the cellar's description.
      Assert.StartsWith("A damp cellar.", game.Type("948923626 5"));
      Assert.Equal("948923590lamp948923608" + "2", game.Type("948923636 33"));
    }

    [Fact]
    public void TextAutosaveKeepsTheBlocks()
    {
      Game game = new Game();
      List<TextBlockItem> blocks = null;
      // A second handler keeps the last block list, which is then written as the text autosave.
      game.Engine.AddMainTextBlock += () => blocks = game.Engine.ReturnMainTextBlock.TextLine;
      game.Type("examine note");
      new FileHelper().SaveCurrentTextBlocks(blocks);

      FileHelper files = new FileHelper();
      Assert.True(files.DoesFileExists(Constants.TEXTAUTOSAVEFILENAME));
      List<TextBlockItem> saved = files.GetSavedTextBlocks();
      // Reading the autosave back gives the echoed command and the reply, each with its TextType;
      // after deletion the file is gone and reading gives an empty list.
      Assert.Equal(new[] { ">948924278examine note", "The note reads: \"The vault lies below the tunnel.\"" }, saved.Select(b => b.Text));
      Assert.Equal(new[] { TextType.Command, TextType.Response }, saved.Select(b => b.Type));
      files.DeleteAutoSaved();
      Assert.False(files.DoesFileExists(Constants.TEXTAUTOSAVEFILENAME));
      Assert.Empty(files.GetSavedTextBlocks());
    }
  }
}
