/*
 * A link view that registers with ExternalLinksManager whenever its object is enabled and
 * unregisters when it is disabled, so the manager only tracks active links. The manager calls Show
 * to say whether this view is the one visible link, and the component passes that on to the
 * OnExternalLinkShow or OnExternalLinkHide UnityEvents set in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace FenveFen
{
    public class ExternalLinkComponent : MonoBehaviour, IExternalLink, IExternalLinkBuilder, IExternalLinkView
    {
        /// <summary>
        /// Static links are picked by the manager only when no non-static link is registered.
        /// </summary>
        public bool is_static = false;

        public UnityEvent OnExternalLinkHide;
        public UnityEvent OnExternalLinkShow;

        private void OnEnable()
        {
            CreateLink();
        }

        private void OnDisable()
        {
            DestroyLink();
        }

        public bool IsStatic
        {
            get { return is_static; }
        }

        public void CreateLink()
        {
            ExternalLinksManager.Instance.AddLink(this);
        }

        public void DestroyLink()
        {
            ExternalLinksManager.Instance.DeleteLink(this);
        }

        public void Show(bool param)
        {
            if (param)
            {
                if (OnExternalLinkShow != null)
                    OnExternalLinkShow.Invoke();
            }
            else
            {
                if (OnExternalLinkHide != null)
                    OnExternalLinkHide.Invoke();
            }
        }
    }
}//namespace
