using System.Collections;
using FenveFen;
using UnityEngine;
using UnityEngine.Events;

/// <summary>The external links manager, which no level holds: a static link and a promo link, each
/// showing its art (child "Art") when the manager picks it. The ad network is played by LinksAdNetwork.</summary>
public static class LinksScene
{
    [Scene("Links")]
    public static void Build()
    {
        // Inspector values come before OnEnable, so the links are set up inactive and enabled after.
        var links = new[] { Link("StaticLink", true, -2), Link("PromoLink", false, 2) };
        foreach (var link in links) link.SetActive(true);
        Kit.Obj("AdNetwork").AddComponent<LinksAdNetwork>();
    }

    static GameObject Link(string name, bool isStatic, float x)
    {
        var go = Kit.Obj(name, null, x, 0);
        go.SetActive(false);
        var art = Kit.Sprite("Art", go, x, 0);
        art.SetActive(false);
        var link = go.AddComponent<ExternalLinkComponent>();
        link.is_static = isStatic;
        link.OnExternalLinkShow = new UnityEvent();
        link.OnExternalLinkShow.AddListener(() => art.SetActive(true));
        link.OnExternalLinkHide = new UnityEvent();
        link.OnExternalLinkHide.AddListener(() => art.SetActive(false));
        return go;
    }
}

/// <summary>host-only: after a second the promo link is disabled, then an interstitial is shown and
/// closed, as Google's ad SDK would report it; the visible link is printed after each step.</summary>
public class LinksAdNetwork : MonoBehaviour
{
    IEnumerator Start()
    {
        Print("start");
        yield return new WaitForSeconds(1);
        GameObject.Find("PromoLink").SetActive(false);
        Print("PromoLink disabled");
        yield return new WaitForSeconds(1);
        ManagerGoogle.OnInterstitialShown();
        Print("interstitial shown");
        yield return new WaitForSeconds(1);
        ManagerGoogle.OnInterstitialClosed();
        Print("interstitial closed");
    }

    static void Print(string step)
    {
        string shown = "";
        foreach (var name in new[] { "StaticLink", "PromoLink" })
        {
            var link = GameObject.Find(name);
            if (link != null && link.transform.Find("Art").gameObject.activeSelf) shown += " " + name;
        }
        Debug.Log(step + ": shown" + (shown == "" ? " none" : shown));
    }
}
