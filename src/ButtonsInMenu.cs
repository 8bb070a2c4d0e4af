/*
 * Menu-screen button logic. Awake looks up several buttons by name, WebSite opens a site in the
 * system browser, and ChangeLanguage handles a language pick. The name of a language button, with
 * the word Button removed, becomes the language passed to SoundEffectsController.SwitchLanguage
 * and stored in the languageManual PlayerPref, so button names must follow that pattern.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonsInMenu : MonoBehaviour
{
    private Button ButtonRateMe;
    private Button ButtonNoAds;
    private Button ButtonExit;

    private Button ButtonLanguage;
    private Button ButtonMusic;
    private GameObject PanelMenu;
    private GameObject LanguageScrollBar;
    public List<Sprite> list_langSprites= new List<Sprite>();

    private Button ButtonNews;
    private Button ButtonWebSite;
    private Button ButtonSettings;
    private Button ButtonSound;

    void Awake()
    {
        ButtonMusic = Helpers.Find("Music", typeof(Button)) as Button;
        ButtonSound = Helpers.Find("Sound", typeof(Button)) as Button;

        ButtonNews = Helpers.Find("ButtonNews", typeof(Button)) as Button;
        ButtonSettings = Helpers.Find("Button_Settings", typeof(Button)) as Button;
        LanguageScrollBar = Helpers.Find("LanguageScrollBar", typeof(GameObject)) as GameObject;

        Debug.Log("PlayerPrefs.GetInt( isMusic ) " + PlayerPrefs.GetInt("isMusic"));
        
    }

    public void WebSite(){ Application.OpenURL("http://www.gamestudio.example/"); }

    public void ChangeLanguage(GameObject _go)
    {
        GameObject _panelMenu = GameObject.Find("PanelMenu");
        Button[] _but=_panelMenu.GetComponentsInChildren<Button>();
        foreach (Button _b in _but){
            // Flips interactable on every PanelMenu button except ButtonLanguage, so a second call
            // restores their earlier states.
            if (_b.name!="ButtonLanguage"){_b.interactable = !_b.interactable;}
        }
        // Example: a button named ButtonEnglish passes English. The old clips go first, because
        // SwitchLanguage appends.
        SoundEffectsController.ClearSoundList();
        SoundEffectsController.SwitchLanguage(_go.name.Replace("Button",string.Empty));
        PlayerPrefs.SetString("languageManual", _go.name.Replace("Button", string.Empty));
        LanguageScrollBar.SetActive(false);
    }
}//class
