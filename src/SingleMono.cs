/*
 * Keeps one shared instance of each MonoBehaviour subtype T in a static field, filled on the first
 * read of Instance. The first read looks for existing T objects in the scene. If none exist, it
 * creates a GameObject named after T under a shared "Manager" root. Later reads return the cached
 * object but still log an error if more than one T is found.
 */
using UnityEngine;

/// <summary>
/// Mono单例模式基类
/// </summary>
/// <typeparam name="T"></typeparam>
public class SingleMono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // With duplicates, an error is logged but one of them is still kept, whichever
                // FindObjectOfType returns.
                if (FindObjectsOfType(typeof(T)).Length > 1)
                {
                    Debug.LogError("存在多个" + typeof(T) + "单例");
                    _instance = FindObjectOfType(typeof(T)) as T;
                }
                else if (FindObjectsOfType(typeof(T)).Length == 1)
                {
                    _instance = FindObjectOfType(typeof(T)) as T;
                }
                else
                {
                    // An existing "Manager" object is reused, so every auto-created singleton ends
                    // up under the same root.
                    GameObject managerRoot = GameObject.Find("Manager");
                    if (managerRoot == null)
                    {
                        managerRoot = new GameObject("Manager");
                    }

                    GameObject obj = new GameObject(typeof(T).ToString());
                    obj.transform.SetParent(managerRoot.transform);
                    obj.AddComponent<T>();
                    _instance = obj.GetComponent<T>();
                }
            }
            else
            {
                //不允许多个同类存在
                if (FindObjectsOfType(typeof(T)).Length > 1)
                {
                    // This only logs; the cached instance stays the same even when extra copies
                    // appear.
                    Debug.LogError("存在多个" + typeof(T) + "单例");
                }
            }

            return _instance;
        }
    }
}
