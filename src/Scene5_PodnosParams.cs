/*
 * Serializable record: a thing's name, scene object, phrase and selection flag.
 */
using UnityEngine;

[System.Serializable]
public class Scene5_PodnosParams{
    public string thingName;
    public GameObject goSceneThing;
    public string phrase;
    public bool isSelected;
}
