/*
 * Marks a scene-12 object with its base and ingredient type and, when it is the cone base, tints
 * the cone's ice cream and syrup sprites and hands out the child anchor where a dropped topping
 * should sit. Awake must run before the colour setters or GetFineryPos are called, because Awake
 * is what fills the sprite and anchor fields. AnimPlay and CheckAnim wrap the object's Animator,
 * so other code can start a state and later test whether it is showing.
 */
using UnityEngine;

/// <summary>
/// Ingredient on a scene-12 item; for the cone base it also finds the child renderers and
/// topping anchor points it recolours or snaps to.
/// </summary>
public class Scene12_Ingredient : MonoBehaviour
{
    public IngredientBaseType currentIngreientBaseType;
    public IngredientType currentIngredientType;
    public bool isNeedMoveBackAfterTrueMove;
    public Animator anim;
    public SpriteRenderer spriteCurRojok, spriteCurSyrup;
    Transform FineryPos_cherry, FineryPos_star, FineryPos_umbrella, FineryPos_lemon; // указатели на позиции дочерних украшательств
    public float cloudScaleFactor = 1f;

    void Awake()
    {
        if (currentIngreientBaseType == IngredientBaseType.rojok)
        {
            // Passing true includes inactive children, and the search also returns this object's
            // own transform. iceCream and Sirop must match exactly, but anchor names only need to
            // contain the key, so a child named FineryPos_star (1) still counts. If several
            // children match, the last one visited wins.
            foreach (Transform child in GetComponentsInChildren<Transform>(true))
            {
                if (child.name == "iceCream")
                {
                    spriteCurRojok = child.GetComponent<SpriteRenderer>();
                }
                else if (child.name == "Sirop")
                {
                    spriteCurSyrup = child.GetComponent<SpriteRenderer>();
                }
                else if (child.name.Contains("FineryPos_cherry"))
                {
                    FineryPos_cherry = child;
                }
                else if (child.name.Contains("FineryPos_star"))
                {
                    FineryPos_star = child;
                }
                else if (child.name.Contains("FineryPos_umbrella"))
                {
                    FineryPos_umbrella = child;
                }
                else if (child.name.Contains("FineryPos_lemon"))
                {
                    FineryPos_lemon = child;
                }
            }

            // The animator is only fetched for the cone base, so AnimPlay and CheckAnim on
            // any other ingredient rely on the inspector value.
            anim = GetComponent<Animator>();
        }
    }

    public void SetRojokIceCreamColor(IngredientType _wantedIcecream)
    {
        // Only the four ice-cream flavours change the colour; any other type leaves the sprite's
        // current tint untouched.
        switch (_wantedIcecream)
        {
            case IngredientType.icecream_Chocolade:
                spriteCurRojok.color = new Color32(127, 97, 81, 255);
                break;
            case IngredientType.icecream_Cherry:
                spriteCurRojok.color = new Color32(174, 43, 43, 255);
                break;
            case IngredientType.icecream_Orange:
                spriteCurRojok.color = new Color32(247, 151, 28, 255);
                break;
            case IngredientType.icecream_Creamy:
                spriteCurRojok.color = new Color32(252, 242, 162, 255);
                break;
            default:
                break;
        }
    }

    public void SetRojokSiropColor(IngredientType _wantedSyrup)
    {
        // The syrup sprite follows the same pattern: the four syrup types map to fixed RGB values
        // at full alpha, and every other type is ignored.
        switch (_wantedSyrup)
        {
            case IngredientType.syrup_Chocolade:
                spriteCurSyrup.color = new Color32(157, 118, 97, 255);
                break;
            case IngredientType.syrup_Creamy:
                spriteCurSyrup.color = new Color32(247, 247, 141, 255);
                break;
            case IngredientType.syrup_Kiwi:
                spriteCurSyrup.color = new Color32(121, 204, 0, 255);
                break;
            case IngredientType.syrup_Strawberry:
                spriteCurSyrup.color = new Color32(240, 64, 80, 255);
                break;
            default:
                break;
        }
    }

    public void AnimPlay(string _name)
    {
        anim.Play(_name);
    }

    public bool CheckAnim(string _animNameCompare)
    {
        // Compares layer 0's current state by short name hash, so only the state name matters, not
        // its sub-state path. During a transition this still reports the state being left.
        if (anim.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash(_animNameCompare))
            return true;
        else
            return false;
    }

    public Transform GetFineryPos(DragGame_Child _finery)
    {
        // The type is read from the dragged object's own Scene12_Ingredient, and lime toppings go
        // to the lemon anchor. Non-finery types return null. So does any anchor that Awake did not
        // find, which includes every ingredient that is not the cone base.
        if (_finery.GetComponent<Scene12_Ingredient>().currentIngredientType == IngredientType.finery_Cherry)
            return FineryPos_cherry;
        else if (_finery.GetComponent<Scene12_Ingredient>().currentIngredientType == IngredientType.finery_Lime)
            return FineryPos_lemon;
        else if (_finery.GetComponent<Scene12_Ingredient>().currentIngredientType == IngredientType.finery_SugarStars)
            return FineryPos_star;
        else if (_finery.GetComponent<Scene12_Ingredient>().currentIngredientType == IngredientType.finery_Umbrella)
            return FineryPos_umbrella;
        else
            return null;
    }
}
