/*
 * On Start it spawns prefabs F01 to F06 from Resources/UI/Flower as children of this object, each
 * at y 600 and a random x.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlowerAnim : MonoBehaviour {

    List<GameObject> list;

    void Start() {
        Load();
    }

    void Load() {
        if (list == null) {
            list = new List<GameObject>();
        }
        for (int i = 1; i <= 6; i++) {
            // Integer Random.Range excludes its maximum, so x falls between -340 and 339.
            int x = Random.Range(-340, 340);
            GameObject go = Instantiate(Resources.Load("UI/Flower/F0" + i) as GameObject, new Vector3(x, 600, 0), transform.rotation);
            go.transform.SetParent(transform, false);
            list.Add(go);
        }
    }
}
