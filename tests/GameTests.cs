/*
 * Drives the game through the same text lines the console takes. Run clears the quit flag, feeds
 * the lines to Program.Main through Console.SetIn and returns when they run out. A test then plays
 * more input with Program.Play or Engine.Frame and reads results from the static Engine.Objects
 * list, which each Run's title load clears and refills.
 */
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
    static Color ColorOf(Component c) => c.gameObject.GetComponent<Renderer>().material.color;

    [Fact]
    public void TitleSpinsThePromptAndAnyKeyStartsTheRound()
    {
        Run("50");
        // A quaternion's y is the sine of half its angle, so this fits a 100° turn about Y after
        // 50 frames of 0.02 s, a spin of 100° per second.
        Assert.Equal(MathF.Sin(50 * MathF.PI / 180), Find<StartGame>().PressAnyButton.rectTransform.rotation.y, 3);
        Program.Play("1 A");
        Assert.NotNull(Find<GameManager>());
    }

    [Fact]
    public void RoundStartSpawns100ReddishCharactersOfSize1To3ApartFromAllElse()
    {
        // Return loads the round at the end of its frame, and the two frames after it run the new
        // scene.
        Run("1 Return", "2");
        var npcs = Engine.Objects.Where(o => o.name == "NPC").Select(o => o.GetComponent<NPC>()).ToList();
        Assert.Equal(100, npcs.Count);
        Assert.All(npcs, npc =>
        {
            Assert.InRange(npc.transform.localScale.x, 1, 3);
            Assert.Single(Physics.OverlapBox(npc.transform.position, npc.transform.localScale * 0.5f));
            Assert.True(ColorOf(npc) is { r: 1, g: >= 0.25f and <= 0.75f });
        });
    }

    [Fact]
    public void ShopWallsShareOneColour()
    {
        Run("1 Return", "1");
        Assert.Single(Find<ChangeShopColor>().ShopWalls.Select(w => w.GetComponent<Renderer>().material).Distinct());
    }

    [Theory]
    [InlineData(65.5f, "1:06")]
    [InlineData(59.2f, "1:00")]
    [InlineData(4.5f, "0:05")]
    public void DisplayShowsTimeLeftRoundedUpAndPadded(float left, string shown)
    {
        Run("1 Return", "1");
        var manager = Find<GameManager>();
        // Set so that exactly left seconds remain after one 0.02 s frame: 65.5 rounds up to 66,
        // shown as 1:06, and 4.5 gives 0:05.
        manager.TimeToEnd = Time.timeSinceLevelLoad + 0.02f + left;
        Program.Play("1");
        Assert.Equal(shown, manager.txtTimer.text);
    }

    [Fact]
    public void VerticalWalksAndHorizontalTurns()
    {
        // The expected point fits a speed of 6.25 units per second and a 90° right turn. First,
        // 0.8 s forward gives z = 5. Then 0.16 s backward along the turned forward (+x) gives x =
        // -1.
        Run("1 Return", "40 Vertical=1", "36 Horizontal=1", "8 Vertical=-1");
        Assert.True(Vector3.Distance(new Vector3(-1, 0.5f, 5), Find<MovePlayer>().transform.position) < 0.01f);
    }

    [Fact]
    public void WavingArmDownThenUpWithin7Point5UnitsCountsOnceAndTheCharacterKeepsBouncing()
    {
        Run("1 Return", "1");
        var npc = Find<NPC>();
        Engine.Objects.RemoveAll(o => o.name == "NPC" && o != npc.gameObject);
        // Nine units from the player at the origin, past the 7.5 limit; the 50 frames let the
        // character land before ground is read.
        npc.transform.position = new Vector3(0, 2, 9);
        Program.Play("50");
        var ground = npc.transform.position.y;
        Program.Play("50 Wave=1");
        Program.Play("50 Wave=-1");
        Assert.Equal(npc.OriginalColor, ColorOf(npc));
        // About four units away, waves count: after a -1, a 1 turns the character yellow and plays
        // a greeting, and the next -1 turns it green.
        npc.transform.position = new Vector3(0, ground, 4);
        Program.Play("50 Wave=-1");
        Assert.Equal(npc.OriginalColor, ColorOf(npc));
        Program.Play("50 Wave=1");
        Assert.Equal(Color.yellow, ColorOf(npc));
        Assert.Contains(Find<AudioSource>().clip, Find<MovePlayer>().Greetings);
        Program.Play("50 Wave=-1");
        Assert.Equal(Color.green, ColorOf(npc));
        Program.Play("150 Wave=1");
        Program.Play("150 Wave=-1");
        Assert.Equal("Waves: 1", Find<GameManager>().txtWaves.text);
        Assert.Contains(Enumerable.Range(0, 90), _ => { Engine.Frame(0.02f); return npc.transform.position.y > ground + 2; });
    }

    [Fact]
    public void RoundEndsAfter180SecondsThenReturnPlaysAgainAndEscapeQuitsOnlyThen()
    {
        Run("1 Return", "1");
        var manager = Find<GameManager>();
        Program.Play("1 Return");
        Program.Play("1 Escape");
        // Return and Escape did nothing mid-round; 9050 frames of 0.02 s are 181 s, past the 180 s
        // end.
        Program.Play("9050");
        Assert.Same(manager, Find<GameManager>());
        Assert.Null(Find<MovePlayer>());
        Assert.False(manager.txtTimer.enabled || manager.txtWaves.enabled || Application.HasQuit);
        Assert.True(manager.txtInstructions.enabled);
        Assert.Equal("YOU SAID HI TO:\n0", manager.txtFinal.text);
        // With both keys in one frame, Return reloads the round and Escape quits.
        Program.Play("1 Return Escape");
        Assert.NotSame(manager, Find<GameManager>());
        Assert.True(Application.HasQuit);
    }
}
