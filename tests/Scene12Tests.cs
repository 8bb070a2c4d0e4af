/*
 * Plays the order game by tapping the item named in the latest log line, 16 times. Before the
 * second pick it taps a wrong ice cream and checks that a wrong-pick line is heard and the game
 * stays ready for input. It ends with the pass to the menu and GameFullyCompleted set.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Scene12Tests
{
    [Fact]
    public void FourOrdersBuiltByTapsWithAWrongPickEndTheGameAtTheMenu()
    {
        var trace = Play.Fresh("Scene12");
        for (int step = 0; step < 16; step++)
        {
            Assert.True(EngineHost.RunUntil(() => Scene12.instance.gameEasy, 120), "step " + step);
            // OverrideParamsEasy logs "<kind>    <wanted item>".
            var wanted = trace.Last(l => l.StartsWith("log ") && l.Contains("    ")).Split(' ').Last();
            if (step == 1)
            {
                int before = trace.Count;
                // The wrong pick is the first ice cream item whose name differs from the wanted
                // one; the trace count taken just before limits the check to sounds after this
                // tap.
                Kit.Tap(Scene12Scene.Items(IngredientBaseType.icecream).First(t => t.ToString() != wanted).ToString());
                Assert.True(EngineHost.RunUntil(() => Play.Heard(trace.Skip(before), Play.WrongLines), 2));
                Assert.True(Scene12.instance.gameEasy);
            }
            Kit.Tap(wanted);
        }
        Play.Passed(trace, "Scene12", "Scene11", 120);
        Assert.Equal(1, PlayerPrefs.GetInt("GameFullyCompleted"));
    }
}
