using Assets._Scripts.All;
using Assets._Scripts.All.Abstract;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._Scripts.Game.Panels
{
    class WinPanel : Panel
    {
        public Text Text;

        /// <summary>
        /// The base ShowPanel is not called here; the text is filled in and shown opaque, then faded
        /// out over one second after a one-second delay, and disabled.
        /// </summary>
        public override void ShowPanel()
        {
            Text.text = VolleyballController.Instance.Score.ToString(CrossSetings.MenuSetings.IsSingle ? Code.Score.Parameters.Parameters0 : Code.Score.Parameters.Parameters1); 
            Text.enabled = true;
            Text.color = new Color(Text.color.r, Text.color.g, Text.color.b, 1);
            Feature.Invoke(1, 
                () => { Text.DOFade(0, 1).OnComplete(() => Text.enabled = false);}
            );
        }
    }
}
