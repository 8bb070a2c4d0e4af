/*
 * Scene references for the menu controller: the buttons it toggles and the exit panel.
 */
using UnityEngine;

using Assets._Scripts.All;
using Assets._Scripts.All.Abstract;

namespace Assets._Scripts.Menu
{
    internal class Interface : MonoBehaviour
    {
        public Button[]         Buttons;
        public ExitPanel        ExitPanel;
    }
}
