using System;
using DraleVan;

//--- Classes -------------------------------------------------------
internal sealed class DialogController
{
  //--- Delegates -------------------------------------------------------
  public delegate void VoidCallback();
  /// <summary>
  /// Receives a single string; whatever the controller reports through its Error callback is
  /// assumed to use this shape.
  /// </summary>
  public delegate void TextCallback(string TheString);
  public delegate void IndexCallback(UInt16 TheMap);

  //--- DialogController.Public Variables -----------------------------------------
  private TextCallback               Error;
  /// <summary>
  /// Only Text is given a value by the constructor; Lines and Title stay null until something
  /// assigns them.
  /// </summary>
  public string                     Text;
  public string[]                   Lines;
  public string                     Title;
  
  //--- DialogController.Private variables ----------------------------------------
  private VoidCallback                  KeywordAdded;
  /// <summary>
  /// None of the callbacks are set by the constructor, so each stays null until assigned.
  /// </summary>
  private IndexCallback                 UpdateGameVars;
  
  private IThing                        tFirstThing;
  private IThing                        tLastThing;
  
  private GameDataClass                 gameData;
  private GameSettingsClass             gameSettings;
  /// <summary>
  /// Left at its default of zero by the constructor.
  /// </summary>
  private UInt16                        currentIndex;


  //-------------------------------
  //--- DialogController.Create ---
  //-------------------------------
  public DialogController(GameDataClass inGameData, GameSettingsClass inGameSettings)

  {
    // Both references are stored as given, so the controller shares state with the caller rather
    // than holding its own copy.
    gameData = inGameData;
    gameSettings = inGameSettings;
    Text = String.Empty;
    return;
  }


};
