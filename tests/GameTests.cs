using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    // Starts the game as `dotnet run` does.
    static void Run(params string[] lines)
    {
        Application.HasQuit = false;
        Console.SetIn(new StringReader(string.Join("\n", lines)));
        Program.Main();
    }

    static T Find<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    [Fact]
    public void TitleSpinsThePromptAndAnyKeyStartsTheRound()
    {
        Run("50");
        Assert.Equal(MathF.Sin(50 * MathF.PI / 180), Find<StartGame>().PressAnyButton.rectTransform.rotation.y, 3);
        Program.Play("1 A");
        Assert.NotNull(Find<GameManager>());
    }
}
