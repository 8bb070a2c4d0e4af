using UnityEngine;

/// <summary>Level 2: pay for the cake with coins dropped (or tapped) into the slot until the deposit is the price.</summary>
public static class Scene2Scene
{
    /// <summary>The coins on the counter, by name, with their values.</summary>
    public static readonly (string name, int value)[] Coins = { ("Coin1", 1), ("Coin2", 2), ("Coin5", 5), ("Coin10", 10) };

    [Assets]
    public static void Sounds()
    {
        Kit.Clips("Sounds/English", 1.5f, "hp-3", "hp-4", "hp-5", "hp-15", "hp-19", "hp-21", "hp-41", "hp-42", "hp-43");
        // Resources/Scene2/<coin name>: the fresh coin laid out after each coin that stays in the slot.
        var prefabs = Kit.Obj("Scene2 prefabs");
        Object.DontDestroyOnLoad(prefabs);
        prefabs.SetActive(false);
        foreach (var c in Coins) Resources.Register("Scene2/" + c.name, Coin(c.name, c.value, prefabs, 0));
    }

    static GameObject Coin(string name, int value, GameObject parent, float x)
    {
        var coin = Kit.Sprite(name, parent, x, -3);
        var child = coin.AddComponent<DragGame_Child>();
        child.number = 1;
        child.objValue = value;
        Kit.Anim(coin, ("coin", 1f, null), ("coinBack", 1f, null)).enabled = false;
        return coin;
    }

    [Scene("Scene2")]
    public static void Build()
    {
        Kit.Camera().gameObject.AddComponent<CameraController>();
        Kit.Obj("SoundEffects").AddComponent<SoundEffectsController>();
        Kit.GameButtons();
        Kit.Character("Pepa", PlayerType.pEpa, -3, -1);

        Kit.Obj("TextPrice", null, 0.8f, 1).AddComponent<TextMesh>();
        var deposit = Kit.Obj("TextCurrentDeposit", null, 0.8f, 1.5f);
        deposit.AddComponent<TextMesh>();
        deposit.AddComponent<MeshRenderer>();
        Kit.Anim(deposit, ("TextAnimOK", 0.5f, null));

        Kit.Sprite("Slot", null, 0.8f, -0.5f, 2, 1.5f).AddComponent<DragGame_Parent>().number = 1;
        for (int i = 0; i < Coins.Length; i++) Coin(Coins[i].name, Coins[i].value, null, -2 + i * 1.5f);

        Kit.Obj("Scene2").AddComponent<Scene2>();
    }
}
