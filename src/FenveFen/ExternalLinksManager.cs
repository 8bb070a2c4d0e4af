/*
 * Keeps a list of registered link views and shows at most one of them, hiding all of them while an
 * interstitial or rewarded ad is on screen. Views join and leave through AddLink and DeleteLink,
 * and ManagerGoogle ad events set two flags. Every such change runs UpdateLinks, which picks the
 * visible view again and raises OnExternalLinksVisible. The singleton is created on first access
 * and survives scene loads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace FenveFen
{
    public class ExternalLinksManager : MonoBehaviour
    {
        /// <summary>
        /// Order matters, because UpdateLinks prefers the most recently added non-static view.
        /// </summary>
        private List<IExternalLinkView> links_list = new List<IExternalLinkView>();

		private bool interstitial_visible = false;
        private bool rewarded_visible = false;

        public static Action OnExternalLinks;
        public static Action<bool> OnExternalLinksVisible;

        private static ExternalLinksManager instance;
        /// <summary>
        /// Creates a persistent host object on first access, so views can register before any
        /// manager exists in the scene.
        /// </summary>
        public static ExternalLinksManager Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("ExternalLinksManager");
                    SetInstance(go.AddComponent<ExternalLinksManager>());
                }
                return instance;
            }
        }

        private static void SetInstance(ExternalLinksManager _instance)
        {
            instance = _instance;
            DontDestroyOnLoad(instance.gameObject);
        }

        /// <summary>
        /// A manager placed in the scene becomes the instance only if none exists yet, and any
        /// second copy destroys its whole GameObject.
        /// </summary>
        private void Awake()
        {
            if (instance == null)
                SetInstance(this);
            else
            {
                Debug.LogError("ExternalManager: not allowed multiple instances");
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// The ad flags change only while the manager is enabled, so ad events raised while it is
        /// disabled are missed.
        /// </summary>
        private void OnEnable()
        {
            ManagerGoogle.OnInterstitialShown += InterstitialShown;
            ManagerGoogle.OnInterstitialClosed += InterstitialClosed;
            ManagerGoogle.OnRewardedShown += RewardedShown;
            ManagerGoogle.OnRewardedClosed += RewardedClosed;
        }

        private void OnDisable()
        {
            ManagerGoogle.OnInterstitialShown -= InterstitialShown;
            ManagerGoogle.OnInterstitialClosed -= InterstitialClosed;
            ManagerGoogle.OnRewardedShown -= RewardedShown;
            ManagerGoogle.OnRewardedClosed -= RewardedClosed;
        }

		private void InterstitialShown()
		{
			interstitial_visible = true;
			UpdateLinks();
		}

		private void InterstitialClosed()
		{
			interstitial_visible = false;
			UpdateLinks();
		}

        private void RewardedShown()
        {
            rewarded_visible = true;
            UpdateLinks();
        }

        private void RewardedClosed()
        {
            rewarded_visible = false;
            UpdateLinks();
        }

        /// <summary>
        /// Duplicates are ignored, so a view that is already registered keeps its place and causes
        /// no refresh.
        /// </summary>
        public void AddLink(IExternalLinkView externalLink)
        {
            if (!links_list.Contains(externalLink))
            {
                links_list.Add(externalLink);
                UpdateLinks();
            }
        }

        public void DeleteLink(IExternalLinkView externalLink)
        {
            if (links_list.Contains(externalLink))
            {
                links_list.Remove(externalLink);
                UpdateLinks();
            }
        }

        /// <summary>
        /// While an ad is visible, link stays -1 and every view gets Show(false).
        /// </summary>
        private void UpdateLinks()
        {
            int link = -1;
            if (links_list.Count > 0)
            {
                if (!IsFullscreenAdVisible())
                {
                    // Scans from newest to oldest for a non-static view, falling back to the
                    // newest view. Example: [A static, B, C static] selects B at index 1.
                    for (int i = links_list.Count - 1; i >= 0; i--)
                    {
                        if (!links_list[i].IsStatic)
                        {
                            link = i;
                            break;
                        }
                    }
                    if (link < 0)
                        link = links_list.Count - 1;
                }
                ShowLink(link);
            }
            // This is also true while an ad hides every view, and false only when no views are
            // registered and no ad is up.
            ExternalLinkVisible(link >= 0 || IsFullscreenAdVisible());
        }

        private bool IsFullscreenAdVisible()
        {
            return interstitial_visible || rewarded_visible;
        }

        /// <summary>
        /// Only the chosen index gets Show(true), and an index of -1 hides every view.
        /// </summary>
        private void ShowLink(int link)
        {
            for (int i = 0; i < links_list.Count; i++)
                links_list[i].Show(link == i);
        }

        private void ExternalLinkVisible(bool param)
        {
            if (OnExternalLinksVisible != null)
                OnExternalLinksVisible(param);
        }

    }
}//namespace
