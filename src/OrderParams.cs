using UnityEngine;

/// <summary>
/// One Scene12 order: the four chosen ingredients, the step in progress and the cone built so far.
/// </summary>
public class OrderParams
{
	public Ingredient rojok;
	public Ingredient iceCream;
	public Ingredient syrup;
	public Ingredient finery;
	public BoxCollider2D bcIcecreamPlace;

	public IngredientType currentTargetIngredientType;
	public IngredientBaseType currentIngredientBaseType;
	public Transform currentRojok;
	public Animator animRojok;

	/// <summary>
	/// The place under the outlet of the ordered ice cream, an object named IcecreamPos_ plus the
	/// type.
	/// </summary>
	public Transform IcecreamPositionInMachine()
	{
		return GameObject.Find("IcecreamPos_" + iceCream.ingredientType.ToString()).transform;
	}
}
