/*
 * A panel shows and hides its content (its child objects); the panel's own object stays active, so
 * it can still be found by name while hidden.
 */
using System;
using UnityEngine;

namespace Assets._Scripts.All.Abstract
{
    public class Panel : MonoBehaviour
    {
        public event Action OnOpen;
        public event Action OnHide;

        public virtual void ShowPanel()
        {
            SetContent(true);
            if (OnOpen != null)
                OnOpen();
        }

        public void HidePanel()
        {
            SetContent(false);
            if (OnHide != null)
                OnHide();
        }

        private void SetContent(bool show)
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(show);
            }
        }
    }
}
