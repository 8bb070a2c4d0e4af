/*
 * Holds six named anchor points on a table and fills them with food. Each of three given prefabs
 * is spawned twice, on anchors 1–2, 3–4 and 5–6. Every copy is named after its prefab and
 * registered with Scene8, so name-based checks elsewhere treat the copies as that food.
 */
using UnityEngine;

public class Scene8_Table : MonoBehaviour {

    Transform food_1, food_2, food_3, food_4, food_5, food_6;

    /// <summary>
    /// Searches the whole hierarchy, the object itself included, by name; if two objects share a
    /// name, the last one found is kept.
    /// </summary>
    private void Awake() {
        Transform[] mas = transform.GetComponentsInChildren<Transform>();
        foreach (Transform item in mas) {
            switch(item.name){
                case "food_1":
                    food_1 = item;
                    break;
                case "food_2":
                    food_2 = item;
                    break;
                case "food_3":
                    food_3 = item;
                    break;
                case "food_4":
                    food_4 = item;
                    break;
                case "food_5":
                    food_5 = item;
                    break;
                case "food_6":
                    food_6 = item;
                    break;
            }
        }

    }

    /// <summary>
    /// Needs all six anchors to have been found in Awake. Each copy is parented to its anchor, so
    /// it moves with the table.
    /// </summary>
    public void InstantiateFood(GameObject _food1, GameObject _food2, GameObject _food3){
        GameObject go = Instantiate(_food1, food_1.position, Quaternion.identity);
        go.name = _food1.name;
        go.transform.parent = food_1;
        Scene8.instance.FoodOnSceneAdd(go.GetComponent<Scene8_Food>());

        go = Instantiate(_food1, food_2.position, Quaternion.identity);
        go.name = _food1.name;
        go.transform.parent = food_2;
        Scene8.instance.FoodOnSceneAdd(go.GetComponent<Scene8_Food>());

        go = Instantiate(_food2, food_3.position, Quaternion.identity);
        go.name = _food2.name;
        go.transform.parent = food_3;
        Scene8.instance.FoodOnSceneAdd(go.GetComponent<Scene8_Food>());

        go = Instantiate(_food2, food_4.position, Quaternion.identity);
        go.name = _food2.name;
        go.transform.parent = food_4;
        Scene8.instance.FoodOnSceneAdd(go.GetComponent<Scene8_Food>());

        go = Instantiate(_food3, food_5.position, Quaternion.identity);
        go.name = _food3.name;
        go.transform.parent = food_5;
        Scene8.instance.FoodOnSceneAdd(go.GetComponent<Scene8_Food>());

        go = Instantiate(_food3, food_6.position, Quaternion.identity);
        go.name = _food3.name;
        go.transform.parent = food_6;
        Scene8.instance.FoodOnSceneAdd(go.GetComponent<Scene8_Food>());
    }

    private void Start() {
    }

    private void Update() {
    }
}
