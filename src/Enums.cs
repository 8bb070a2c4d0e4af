/// <summary>
/// Game-wide enums whose members take values from zero in declaration order. For example,
/// DoorType.hippo is 8, and inserting a member renumbers all those after it, changing any stored
/// integer. GameState.Game is what MenuController assigns when a play button is pressed.
/// </summary>
public enum DoorType
{
    nosorog,
    giraffe,
    lenivec,
    bizon,
    bober,
    coon,
    cat,
    reserved,
    hippo
}

public enum EntityGenderType
{
    unisex,
    male,
    female
}

public enum FoodState
{
    none,
    onPodnos,
    onTablica,
    onHeader
}

public enum GameState
{
    Menu,
    Game
}

public enum IngredientBaseType
{
    rojok,
    icecream,
    syrup,
    finery
}

public enum IngredientType
{
    rojok_BigVaffle,
    rojok_SmallVaffle,
    rojok_BigChockolade,
    rojok_SmallChokolade,
    icecream_Chocolade,
    icecream_Cherry,
    icecream_Orange,
    icecream_Creamy,
    syrup_Chocolade,
    syrup_Kiwi,
    syrup_Strawberry,
    syrup_Creamy,
    finery_Cherry,
    finery_SugarStars,
    finery_Umbrella,
    finery_Lime
}

public enum PlayerType
{
    pEpa,
    george,
    mama,
    pApa,
    other,
    nonHippoCharacter
}

/// <summary>
/// onPodnos is the state in which the tray view is open and food on it can be removed.
/// </summary>
public enum Scene8_GameState
{
    none,
    inGame,
    onPodnos
}

public enum Side
{
    Right,
    Left
}

public enum WalkAnimType
{
    Walk,
    SpecRun,
    Run,
    BagWalk
}

public enum WalkDirection
{
    left,
    right,
    none,
    inverse
}
