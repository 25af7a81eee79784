using System;
using System.IO;
using DraleVan;

//--- Classes ---

/// <summary>
/// Plays the game on the console through Engine: each line typed is a command. --debug turns on
/// the engine's debug words.
/// </summary>
internal static class Program
{
  //--------------------
  //--- Program.Main ---
  //--------------------
  private static void Main(string[] args)
  {
    // The engine opens its data files by bare name, so it runs in its output folder.
    Directory.SetCurrentDirectory(AppContext.BaseDirectory);
    Engine engine = new Engine();
    engine.GameSettings.SetDebugMode(Array.IndexOf(args, "--debug") >= 0);
    engine.AddMainTextBlock += () =>
    {
      foreach (TextBlockItem block in engine.ReturnMainTextBlock.TextLine)
      {
        Console.WriteLine(block.Text);
      }
      Console.WriteLine();
    };
    engine.EndOfGameReached += () => Console.WriteLine("*** The end of the game is reached. ***");
    engine.FatalError += (message, gameData) => Console.Error.WriteLine("Fatal error: " + message);
    engine.StartNewGame();

    string line;
    while ((line = Console.ReadLine()) != null)
    {
      engine.InputTypedCommand(line);
    }
  }
};
