/*
 * Tap input for selectable objects: on a tap, the object of type T under the pointer is selected.
 */
using Assets._Scripts.All.Abstract.Interfaces;
using UnityEngine;

namespace Assets._Scripts.All.Abstract
{
    public class SelectSelecteble<T> where T : class, ISelectable
    {
        public void Select()
        {
            if (!Input.GetMouseButtonDown(0))
                return;

            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (!hit)
                return;

            T selectable = hit.collider.GetComponent(typeof(T)) as T;
            if (selectable != null)
            {
                selectable.Select();
            }
        }
    }
}
