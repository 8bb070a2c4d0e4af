/*
 * Collects the six slot transforms FoodPos_1 to FoodPos_6 in Awake and hands them to the tray when
 * the table view opens. Closing first has the tray take back its dishes, then hides the view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FoodTablePlace {
    public Transform position;
}

public class Scene8_FoodTable : MonoBehaviour {

    private Scene8_Podnos podnos;
    public List<FoodTablePlace> list_FoodTablePlace = new List<FoodTablePlace>();

	void Awake () {
        podnos = FindObjectOfType<Scene8_Podnos>();

        for (int i = 1; i <= 6; i++) {
            FoodTablePlace myFoodTablePlace = new FoodTablePlace();
            myFoodTablePlace.position = transform.FindChild("FoodPos_" + i);
            list_FoodTablePlace.Add(myFoodTablePlace);
        }
    }

	void Start () {
        
	}
	
	void Update () {
		
	}

    public void CloseTable() {
        podnos.ReturnFromTable();
        this.gameObject.SetActive(false);
    }

    public void OpenTable() {
        podnos.OpenTable(list_FoodTablePlace);
    }
    
}
