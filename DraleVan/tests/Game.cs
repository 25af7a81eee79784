using System;
using System.Collections.Generic;
using System.IO;
using DraleVan;
using Xunit;

// The engine's files lie in the working folder, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DraleVan.Tests
{
  /// <summary>
  /// Plays the shipped game through Engine as the example does, and keeps what it prints.
  /// </summary>
  internal sealed class Game
  {
    public readonly Engine Engine;
    public readonly List<string> Printed = new List<string>();
    public int Ends;

    public Game()
    {
      Directory.SetCurrentDirectory(AppContext.BaseDirectory);
      Engine = new Engine();
      Engine.AddMainTextBlock += () => Printed.AddRange(Engine.ReturnMainTextBlock.TextLine.ConvertAll(b => b.Text));
      Engine.EndOfGameReached += () => Ends++;
      Engine.StartNewGame();
    }

    public GameDataClass Data { get { return Engine._gameData; } }

    /// <summary>
    /// Types each line and gives what was printed for the last one.
    /// </summary>
    public string Type(params string[] inLines)
    {
      foreach (string line in inLines)
      {
        Printed.Clear();
        Engine.InputTypedCommand(line);
      }
      return String.Join("\n", Printed);
    }

    /// <summary>
    /// What a call printed.
    /// </summary>
    public string Run(Action inAction)
    {
      Printed.Clear();
      inAction();
      return String.Join("\n", Printed);
    }
  }
}
