/*
 * A minimal link view that joins or leaves ExternalLinksManager only when CreateLink or
 * DestroyLink is called, and ignores show and hide requests.
 */
using UnityEngine;

namespace FenveFen
{
    public class ExternalLinkExample : MonoBehaviour, IExternalLink, IExternalLinkBuilder, IExternalLinkView
    {
        /// <summary>
        /// Always false, so the manager prefers this view over static ones.
        /// </summary>
        private bool isStatic = false;

        public bool IsStatic
        {
            get { return isStatic; }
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
        }
    }
}
