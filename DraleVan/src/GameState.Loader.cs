/*
 * Builds a GameState from text data. Initialize gives each collection an empty value.
 * CreateKeyMetadata reads default responses from the local data. For a full load it also checks
 * the save data's first line against a key, then turns each '|'-split record into locations,
 * items, doors, specials, hints and walkthrough steps. ReadRecords yields those records lazily
 * from a ByteCursor, while N, Parse, Numbers, Rectangle and Verbs convert single fields, and
 * CreateSpecial and CreateCondition parse sub-fields. LoadResponses then indexes the local
 * responses file for FileHelper. Bad numbers, enum names, short records or repeated ids throw
 * instead of being skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DraleVan;
using DraleVan.UserHelp;

//--- Classes ---

internal sealed partial class GameState
{
  //----------------------------
  //--- GameState.Initialize ---
  //----------------------------
  private void Initialize()
  {
    // Every collection starts empty; the loader fills them with Dictionary.Add, which throws
    // ArgumentException when an id repeats.
    Title = String.Empty;
    Responses = new Dictionary<UInt16, string>();
    Labels = new List<IndexedText>();
    Choices = new List<IndexedText>();
    Locations = new Dictionary<UInt16, Location>();
    FixedItems = new Dictionary<UInt16, FixedItem>();
    NonFixedItems = new Dictionary<UInt16, NonFixedItem>();
    Doors = new Dictionary<UInt16, Door>();
    Specials = new Dictionary<UInt16, Trigger>();
    ItemStates = new Dictionary<UInt16, ExchangeGroup>();
    DefaultResponses = new Dictionary<UInt16, string>();
    Hints = new Dictionary<UInt16, Hint>();
    Walkthrough = new Dictionary<UInt16, WalkthroughItem>();
  }


  //-----------------------------------
  //--- GameState.CreateKeyMetadata ---
  //-----------------------------------
  /// <summary>
  /// Reads the default responses from inLocalData and, unless inCreateWorkingData, the world from
  /// inSaveData and the responses from the local responses file. Both data files hold one record a
  /// line, its fields split by '|'; lines that are empty or start with '#' are skipped. Returns
  /// false when inSaveData does not open with the signature inKey.
  /// </summary>
  public bool CreateKeyMetadata(byte[] inSaveData, byte[] inLocalData, string inKey, bool inCreateWorkingData)
  {
    // Default responses are read in both modes; only the first two fields are used, so any text
    // after a second '|' is dropped, and a repeated number throws.
    foreach (string[] record in ReadRecords(new ByteCursor(inLocalData)))
    {
      DefaultResponses.Add(UInt16.Parse(record[0]), record[1]);
    }
    // The working-data path never touches inSaveData, so an empty array is accepted here and
    // Responses is left unchanged.
    if (inCreateWorkingData)
    {
      return true;
    }

    ByteCursor cursor = new ByteCursor(inSaveData);
    // The first line must equal inKey exactly; empty input or any other first line returns false
    // before a single world record is added.
    if (cursor.AtEnd() || (cursor.ReadLine() != inKey))
    {
      return false;
    }
    // Records are handled in file order; a kind not named in the switch is ignored, and a record
    // with fewer fields than its kind reads throws IndexOutOfRangeException.
    foreach (string[] f in ReadRecords(cursor))
    {
      switch (f[0])
      {
        // A later START, END or TITLE record overwrites an earlier one.
        case "START":
          StartingLocation = N(f[1]);
          break;
        case "END":
          EndLocation = N(f[1]);
          break;
        case "TITLE":
          Title = f[1];
          break;
        case "LOCATION":
          Location location = new Location();
          location.Id = N(f[1]);
          location.LongTextId = N(f[2]);
          location.ShortTextId = N(f[3]);
          location.FirstVisitSpecialId = N(f[4]);
          location.OtherVisitSpecialId = N(f[5]);
          location.NorthExit = N(f[6]);
          location.SouthExit = N(f[7]);
          location.EastExit = N(f[8]);
          location.WestExit = N(f[9]);
          location.UpExit = N(f[10]);
          location.DownExit = N(f[11]);
          // A flag is true only for the exact text "1"; "0", "true" or an empty field all read as
          // false.
          location.IsVehicle = f[12] == "1";
          location.CanBeExited = f[13] == "1";
          location.IsDark = f[14] == "1";
          location.Name = f[15];
          // Field 18 is parsed twice, once for each of the two numbers it must hold, and fields 17
          // and 19 must hold at least four numbers for Rectangle.
          location.Coordinate = new MapCoordinate(Rectangle(f[17]), Numbers(f[18])[0], Numbers(f[18])[1], N(f[16]), location.Id, Rectangle(f[19]), N(f[20]));
          Locations.Add(location.Id, location);
          break;
        case "FIXED":
          // FIXED fields: 1 the id and key, 2 text, 3 a Grammar name, 4 a flag, 5 a comma list of
          // locations, 6 and 7 verb maps.
          FixedItems.Add(N(f[1]), new FixedItem(N(f[1]), Numbers(f[5]), f[2], Parse<Grammar>(f[3]), Verbs(f[6]), Verbs(f[7]), f[4] == "1"));
          break;
        case "ITEM":
          // ITEM reads eleven fields after its kind; fields 6 and 7 are not constructor arguments
          // but are set just after through SetPreventDrop and SetPreventDropAll.
          NonFixedItem item = new NonFixedItem(N(f[1]), N(f[4]), f[2], Parse<Grammar>(f[3]), Verbs(f[10]), Verbs(f[11]), Numbers(f[8]), N(f[9]), f[5] == "1");
          item.SetPreventDrop(f[6] == "1");
          item.SetPreventDropAll(f[7] == "1");
          NonFixedItems.Add(item.GetID(), item);
          break;
        case "DOOR":
          // Fields 4 to 6 are enum names parsed by Parse, so they must match a member's spelling
          // and case.
          Doors.Add(N(f[1]), new Door(N(f[1]), N(f[2]), N(f[3]), Parse<ValidDirections>(f[4]), Parse<ValidDirections>(f[5]), Parse<DoorState>(f[6]), f[7] == "1", f[8] == "1", N(f[9]), N(f[10])));
          break;
        case "SPECIAL":
          // Field 2 holds the specials split by ';', kept in order for the Trigger; an empty
          // piece, as from ";;", reaches CreateSpecial and throws because Enum.Parse rejects an
          // empty name.
          Specials.Add(N(f[1]), new Trigger(N(f[1]), f[2].Split(';').Select(CreateSpecial).ToList()));
          break;
        case "HINT":
          // Fields 2 and 4 are conditions joined by field 3; an empty condition field becomes null
          // through CreateCondition's default.
          Hints.Add(N(f[1]), new Hint(N(f[1]), CreateCondition(f[2]), Parse<HintJoiner>(f[3]), CreateCondition(f[4]), 0));
          break;
        case "WALK":
          // The dictionary key is field 1, while fields 2 to 5 are what the step itself holds.
          Walkthrough.Add(N(f[1]), new WalkthroughItem(N(f[2]), N(f[3]), Parse<WalkthroughType>(f[4]), N(f[5])));
          break;
      }
    }
    // Responses are loaded only on this full path, after all records are in.
    LoadResponses();
    return true;
  }


  //-------------------------------
  //--- GameState.LoadResponses ---
  //-------------------------------
  /// <summary>
  /// The local responses file is UTF-16 text, one "number|response" a line. Each response's byte
  /// offset and length are found here, and FileHelper reads them.
  /// </summary>
  private void LoadResponses()
  {
    FileHelper fileHelper = new FileHelper();
    // Encoding.Unicode is UTF-16 little-endian, so every char of text is two bytes of the file,
    // including a byte-order mark or each half of a surrogate pair; the byte offsets below rely on
    // that.
    string text = Encoding.Unicode.GetString(fileHelper.GetFileBytes(StringLookup.DecodeString(948923525)));
    Dictionary<UInt16, ResponseMapping> mappings = new Dictionary<UInt16, ResponseMapping>();
    int lineStart = 0;
    while (lineStart < text.Length)
    {
      // A line ends at the next '\n' or at the end of the text; a '\r' before '\n' stays inside
      // the response's span.
      int lineEnd = text.IndexOf('\n', lineStart);
      if (lineEnd < 0)
      {
        lineEnd = text.Length;
      }
      // The search is bounded to this line, so a line with no '|' gives -1 and is skipped, as is
      // one that starts with '|', where bar equals lineStart.
      int bar = text.IndexOf('|', lineStart, lineEnd - lineStart);
      if (bar > lineStart)
      {
        // Offset and length are char counts times two. For a first line "12|Hello\n", bar is 2 and
        // lineEnd 8, so the response starts at byte 6 and is (8 - 2 - 1) * 2 = 10 bytes long. A
        // repeated number throws.
        mappings.Add(N(text.Substring(lineStart, bar - lineStart)), new ResponseMapping((bar + 1) * 2, (UInt16)((lineEnd - bar - 1) * 2)));
      }
      // Stepping past the '\n' ends the loop after the last line; blank lines have no '|' and are
      // skipped.
      lineStart = lineEnd + 1;
    }
    Responses = fileHelper.LoadAllResponsesFromFile(mappings);
  }


  //-----------------------------
  //--- GameState.ReadRecords ---
  //-----------------------------
  private static IEnumerable<string[]> ReadRecords(ByteCursor inCursor)
  {
    // The iterator is lazy, so the shared cursor moves only as the caller's foreach asks. Only '#'
    // in the first column marks a comment; a line of spaces is not empty and is split like any
    // other.
    while (!inCursor.AtEnd())
    {
      string line = inCursor.ReadLine();
      if ((line.Length != 0) && (line[0] != '#'))
      {
        yield return line.Split('|');
      }
    }
  }


  //-------------------------------
  //--- GameState.CreateSpecial ---
  //-------------------------------
  /// <summary>
  /// "Kind number number ...", the numbers in the order of the kind's constructor.
  /// </summary>
  private static ISpecial CreateSpecial(string inText)
  {
    // Spaces around each ';' piece are trimmed, but the fields inside must be one space apart; two
    // spaces make an empty field that N fails to parse.
    string[] p = inText.Trim().Split(' ');
    switch (Parse<SpecialType>(p[0]))
    {
      case SpecialType.AddFixedLocation:
        return new AddFixedLocationSpecial(N(p[1]), N(p[2]));
      case SpecialType.DeleteFixedLocations:
        return new DeleteFixedLocationsSpecial(N(p[1]));
      case SpecialType.BeenAtLocation:
        return new BeenAtLocationSpecial(N(p[1]), p[2] == "1");
      case SpecialType.ChangeMap:
        return new ChangeMapSpecial(N(p[1]), Parse<ValidDirections>(p[2]), N(p[3]));
      case SpecialType.IsItemSomewhere:
        return new IsItemSomewhereSpecial(N(p[1]), N(p[2]), N(p[3]), N(p[4]), N(p[5]), N(p[6]));
      // Any kind not matched above, ContinueAnotherSpecial included, lands here and reads p[1] as
      // the id of the special to run.
      default:
        return new ContinueAnotherSpecialSpecial(N(p[1]));
    }
  }


  //---------------------------------
  //--- GameState.CreateCondition ---
  //---------------------------------
  /// <summary>
  /// "Kind number number" for a hint's condition; an empty field is no condition.
  /// </summary>
  private static IHint CreateCondition(string inText)
  {
    // Unlike CreateSpecial, the text is not trimmed and kinds are matched as literal strings; an
    // empty field splits to one empty string and, like an unknown kind, falls to null.
    string[] p = inText.Split(' ');
    switch (p[0])
    {
      case "IsSpecialDone":
        return new HintItemIsSpecialDone(N(p[1]), p[2] == "1");
      case "BeenAtLocation":
        return new HintItemBeenAtLocation(N(p[1]), p[2] == "1");
      case "IsItemAtLocation":
        return new HintItemIsItemAtLocation(N(p[1]), N(p[2]));
      case "IsItemNotAtLocation":
        return new HintItemIsItemNotAtLocation(N(p[1]), N(p[2]));
      default:
        return null;
    }
  }


  //--- Field readers ---
  private static UInt16 N(string inText) { return UInt16.Parse(inText); }
  /// <summary>
  /// Enum.Parse with this overload is case-sensitive, and it also accepts a number string, even one
  /// that names no member.
  /// </summary>
  private static T Parse<T>(string inText) { return (T)Enum.Parse(typeof(T), inText); }

  /// <summary>
  /// "1,2,3"; an empty field is an empty list.
  /// </summary>
  private static List<UInt16> Numbers(string inText)
  {
    // RemoveEmptyEntries turns "" into an empty list and drops doubled commas, so "1,,2" gives 1
    // and 2; UInt16.Parse accepts spaces around each number.
    return inText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(N).ToList();
  }

  private static GenericRectangle Rectangle(string inText)
  {
    // At least four numbers are needed and they are taken in order; fewer throw
    // ArgumentOutOfRangeException, and extra ones are ignored.
    List<UInt16> n = Numbers(inText);
    return new GenericRectangle(n[0], n[1], n[2], n[3]);
  }

  /// <summary>
  /// "Examine=201,Move=202": the response or special number of each verb.
  /// </summary>
  private static Dictionary<ValidCommands, UInt16> Verbs(string inText)
  {
    // A verb named twice throws ArgumentException from ToDictionary, and an entry without '='
    // throws IndexOutOfRangeException.
    return inText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Split('=')).ToDictionary(v => Parse<ValidCommands>(v[0]), v => N(v[1]));
  }
};
