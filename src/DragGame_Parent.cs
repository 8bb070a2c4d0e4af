/*
 * Marks a drop target; a piece matches it when their number fields are equal.
 */
using UnityEngine;

public class DragGame_Parent : MonoBehaviour
{
	public int number;
}
