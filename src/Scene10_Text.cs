using UnityEngine;

/// <summary>
/// Floating points text of Scene10 (prefab Resources/Scene10/TextPoints). SetPoints shows the
/// points and fixes the text to the moving camera; it then flies to the score counter and is
/// destroyed there.
/// </summary>
public class Scene10_Text : MonoBehaviour
{
	public float flySpeed = 10f;
	Transform target;

	public void SetPoints(float _points, Transform _frame, Transform _target)
	{
		GetComponent<TextMesh>().text = "+" + ((int)_points).ToString();
		transform.parent = _frame;
		target = _target;
	}

	void Update()
	{
		if (target == null)
			return;
		transform.position = Vector3.MoveTowards(transform.position, target.position, Time.deltaTime * flySpeed);
		if (Vector2.Distance(transform.position, target.position) < 0.05f)
		{
			Destroy(gameObject);
		}
	}
}
