/*
 * Keeps references to the game data and settings handed to its constructor; validCommands is never
 * assigned here, so it starts as null.
 */
using DraleVan;

//--- Classes ---

internal sealed class CommandContext
{
  //--- CommandContext variables ----------------------------------------
  private GameDataClass gameData;
  private GameSettingsClass gameSettings;
  private ValidCommands validCommands;


  //----------------------------
  //--- CommandContext.Create ---
  //----------------------------
  public CommandContext(GameDataClass inGameData, GameSettingsClass inGameSettings)
  {
    // Only the references are stored, with no null checks, so later changes to either object are
    // seen through this context.
    gameData = inGameData;
    gameSettings = inGameSettings;
  }
};
