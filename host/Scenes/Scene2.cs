using UnityEngine;

/// <summary>Level 2: pay for the cake with coins dropped (or tapped) into the slot until the deposit is the price.</summary>
public static class Scene2Scene
{
    /// <summary>The coins on the counter, by name, with their values.</summary>
    public static readonly (string name, int value)[] Coins = { ("Coin1", 1), ("Coin2", 2), ("Coin5", 5), ("Coin10", 10) };

    /// <summary>Resources/Scene2/&lt;coin name&gt;: the fresh coin laid out after each coin that stays in the slot.</summary>
    [Assets]
    public static void Prefabs()
    {
        foreach (var c in Coins) Resources.Register("Scene2/" + c.name, Coin(EngineHost.Prefab(c.name), c.value));
    }

    static GameObject Coin(GameObject coin, int value)
    {
        var child = Kit.Art(coin).AddComponent<DragGame_Child>();
        child.number = 1;
        child.objValue = value;
        Kit.Anim(coin, ("coin", 1f, null), ("coinBack", 1f, null)).enabled = false;
        return coin;
    }

    [Scene("Scene2")]
    public static void Build()
    {
        Kit.Level().AddComponent<CameraController>();
        Kit.Character("Pepa", PlayerType.pEpa, -3, -1);

        Kit.Obj("TextPrice", null, 0.8f, 1).AddComponent<TextMesh>();
        Kit.Anim(Kit.Label("TextCurrentDeposit", null, 0.8f, 1.5f), ("TextAnimOK", 0.5f, null));

        Kit.Sprite("Slot", null, 0.8f, -0.5f, 2, 1.5f).AddComponent<DragGame_Parent>().number = 1;
        for (int i = 0; i < Coins.Length; i++) Coin(Kit.Obj(Coins[i].name, null, -2 + i * 1.5f, -3), Coins[i].value);

        Kit.Obj("Scene2").AddComponent<Scene2>();
    }
}
