using System.Linq;
using UnityEngine;
using Xunit;

public class Scene12Tests
{
    static readonly string[] WrongLines = { "hp-38", "hp-39", "hp-40", "hp-48", "hp-49", "hp-50", "hp-51" };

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
                Kit.Tap(Scene12Scene.Items(IngredientBaseType.icecream).First(t => t.ToString() != wanted).ToString());
                Assert.True(EngineHost.RunUntil(() => trace.Skip(before).Any(l => WrongLines.Any(w => l == "sound " + w)), 2));
                Assert.True(Scene12.instance.gameEasy);
            }
            Kit.Tap(wanted);
        }
        Assert.True(EngineHost.RunUntil(() => trace.Contains("load MainMenu"), 120));
        Assert.Equal(1, PlayerPrefs.GetInt("GameFullyCompleted"));
        Assert.Equal(1, PlayerPrefs.GetInt("Scene12_passed"));
    }
}
