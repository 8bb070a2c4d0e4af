using System;

/// <summary>
/// One choice of a Scene12 order: the voice key Pepa reads it with and the item it stands for.
/// </summary>
[Serializable]
public class Ingredient
{
	public string phrase;
	public IngredientType ingredientType;
}
