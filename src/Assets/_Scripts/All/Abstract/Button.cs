/*
 * A sprite button: a tap whose 2D raycast hits this object's collider runs OnClick. A disabled
 * collider is skipped by the raycast, so the button is off.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Assets._Scripts.All.Abstract
{
    public class Button : MonoBehaviour
    {
        public UnityEvent OnClick = new UnityEvent();

        private void Update()
        {
            if (!Input.GetMouseButtonDown(0))
                return;

            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit && hit.collider.gameObject == gameObject)
            {
                OnClick.Invoke();
            }
        }
    }
}
