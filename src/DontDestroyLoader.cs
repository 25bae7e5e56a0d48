/*
 * Instantiates the prefab list once per run and keeps those copies alive across scene loads.
 */
using UnityEngine;

public class DontDestroyLoader : MonoBehaviour {
    static bool isLoaded = false;
    public GameObject[] prefabs;

    void Awake() {
        // The static flag outlives scene changes, so any later loader destroys itself.
        if (isLoaded) {
            Destroy(gameObject);
            return;
        }
        isLoaded = true;
        foreach (var item in prefabs)
        {
            var instance = Instantiate(item);
            instance.name = item.name;
            DontDestroyOnLoad(instance);
        }
    }

}
