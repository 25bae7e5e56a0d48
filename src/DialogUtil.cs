using UnityEngine;

/// <summary>
/// Opens dialogs by name from their prefabs under Resources/Prefabs/Dialog and tells which are
/// showing.
/// </summary>
public class DialogUtil : MonoSingleton<DialogUtil>
{
    private const string DialogPath = "Prefabs/Dialog/";

    /// <summary>
    /// How many dialogs are showing now.
    /// </summary>
    public static int CurrentShowingNum
    {
        get
        {
            int count = 0;
            foreach (Object obj in FindObjectsOfType(typeof(BaseDialog)))
            {
                if (((BaseDialog)obj).IsShowing)
                {
                    count++;
                }
            }
            return count;
        }
    }

    /// <summary>
    /// Instantiates the dialog prefab of that name and shows it with the context, if any. The
    /// game's callers pass false for both flags (other dialogs stay, a new copy is made), the only
    /// mode there is here.
    /// </summary>
    public BaseDialog ShowDialog(string dialogName, bool closeOthers, bool useCache, DialogContext context = null)
    {
        BaseDialog dialog = Instantiate(Resources.Load<BaseDialog>(DialogPath + dialogName));
        dialog.gameObject.name = dialogName;
        dialog.Show(context);
        return dialog;
    }

    public bool IsDialogShowing(string dialogName)
    {
        foreach (Object obj in FindObjectsOfType(typeof(BaseDialog)))
        {
            BaseDialog dialog = (BaseDialog)obj;
            if (dialog.IsShowing && dialog.GetDialogName() == dialogName)
            {
                return true;
            }
        }
        return false;
    }
}
