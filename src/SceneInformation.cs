/*
 * Shows a text message that fades out and then removes itself. Instance loads the
 * "SceneInformation" prefab from Resources when none exists. Show sets the text to opaque black.
 * Each OnGUI call lowers the alpha until it reaches zero, then clears the static reference so the
 * next Instance access loads a fresh copy.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// 飘字组件
[ExecuteInEditMode]
public class SceneInformation : MonoBehaviour
{
    private static SceneInformation instance;
    [SerializeField]
    private Text _text;
    private Tweener _tweener;

    private void Awake()
    {
        try
        {
            // Only a second copy goes; the one Instance loads is kept.
            if (instance != null && instance != this)
                UnityEngine.Object.DestroyImmediate(gameObject);
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }

    /// <summary>
    /// 单例
    /// </summary>
    public static SceneInformation Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Instantiate(Resources.Load("SceneInformation")) as GameObject).GetComponent<SceneInformation>();
            }
            return instance;
        }
    }

    public void Show(string str)
    {
        _text.text = str;
        _text.color = new Color(0f, 0f, 0f, 1f);
    }

    private void OnGUI()
    {
        // Each call lowers alpha by 0.1, so a message set to alpha 1 by Show disappears after
        // about ten OnGUI calls.
        _text.color -= new Color(0f,0f,0f,0.1f);
        if (_text.color.a <= 0)
        {
            // Cleared before destroying so Instance does not return a destroyed object.
            instance = null;
            UnityEngine.Object.DestroyImmediate(gameObject);
        }
    }
}
