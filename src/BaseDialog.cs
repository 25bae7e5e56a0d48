using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every dialog: shown with a context, hidden (and removed) by Hide. Its canvas renders
/// through the main camera.
/// </summary>
public class BaseDialog : MonoBase
{
    protected Canvas _canvas;

    /// <summary>
    /// Buttons a guide turned off while the dialog is up; Hide turns them on again.
    /// </summary>
    protected List<Button> pendingButton = new List<Button>();

    public bool IsShowing { get; private set; }

    protected virtual void Awake()
    {
        _canvas = GetComponent<Canvas>();
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    protected virtual void UpdateCamera()
    {
        if (_canvas)
        {
            _canvas.worldCamera = Camera.main;
        }
    }

    public virtual void Show(DialogContext context)
    {
        IsShowing = true;
        gameObject.SetActive(true);
        UpdateCamera();
    }

    public virtual void Hide()
    {
        if (!IsShowing)
        {
            return;
        }

        IsShowing = false;
        for (int i = 0; i < pendingButton.Count; i++)
        {
            if (pendingButton[i])
            {
                pendingButton[i].enabled = true;
            }
        }
        pendingButton.Clear();
        Destroy(gameObject);
    }

    /// <summary>
    /// The dialog's name: its prefab's name, without the "(Clone)" an instance gets.
    /// </summary>
    public string GetDialogName()
    {
        return gameObject.name.Replace("(Clone)", "");
    }
}
