/*
 * Wires the in-game sound, exit and menu buttons, which Awake finds by name. Sound state persists
 * in the isMusic PlayerPref with inverted meaning: 1 means music off. StaticParams.isMusic and the
 * SoundOn and SoundOff icons are kept in step with that value. Exit fades back to the MainMenu
 * scene, and the menu button switches the Menu Animator between an open clip and a close clip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonsInGame : MonoBehaviour
{
    private Button ButtonSound;
    private Button ButtonExit;
    private Button ButtonMenu;

    /// <summary>
    /// True while the menu is closed. The button plays ButtonMenu when this is true and
    /// ButtonMenu_exit when it is false, then flips the flag.
    /// </summary>
    private bool isHide = true;

    void Awake()
    {
        ButtonSound = Helpers.Find("ButtonSound", typeof(Button)) as Button;
        ButtonExit = Helpers.Find("ButtonExit", typeof(Button)) as Button;
        ButtonMenu = Helpers.Find("ButtonMenu", typeof(Button)) as Button;

        DefineButtons();

        // A missing key reads as 0, so the first launch starts with music on.
        if (PlayerPrefs.GetInt("isMusic") == 1)
        {
            StaticParams.isMusic = false;
            (Helpers.Find("SoundOn", typeof(Image)) as Image).enabled = false;
            (Helpers.Find("SoundOff", typeof(Image)) as Image).enabled = true;
        }
        else
        {
            StaticParams.isMusic = true;
            (Helpers.Find("SoundOn", typeof(Image)) as Image).enabled = true;
            (Helpers.Find("SoundOff", typeof(Image)) as Image).enabled = false;
        }
    }
		
    void DefineButtons()
    {

        ButtonSound.onClick.AddListener(() =>
		{
            // Flips the stored flag. Example: a stored 0 becomes 1, which turns music off and
            // shows the SoundOff icon.
            if (PlayerPrefs.GetInt("isMusic") == 0)
            {
                PlayerPrefs.SetInt("isMusic", 1);
                StaticParams.isMusic = false;
                (Helpers.Find("SoundOn", typeof(Image)) as Image).enabled = false;
                (Helpers.Find("SoundOff", typeof(Image)) as Image).enabled = true;
            }
            else
            {
                PlayerPrefs.SetInt("isMusic", 0);
                StaticParams.isMusic = true;
                (Helpers.Find("SoundOn", typeof(Image)) as Image).enabled = true;
                (Helpers.Find("SoundOff", typeof(Image)) as Image).enabled = false;
            }
        });

        ButtonExit.onClick.AddListener(() =>
		{
            StartCoroutine(StaticParams.AutoFade("MainMenu", false));
        });

        ButtonMenu.onClick.AddListener(() => 
		{
            // Menu is looked up on every click, so it must exist in the scene when the button is
            // pressed.
            Animator animMenu = GameObject.Find("Menu").GetComponent<Animator>();
            if(isHide)
            {
                isHide = !isHide;
                animMenu.Play("ButtonMenu");
            }
            else
            {
                isHide = !isHide;
                animMenu.Play("ButtonMenu_exit");
            }
        }
        ); 

    }

}//class
