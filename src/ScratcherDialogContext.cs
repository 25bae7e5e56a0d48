/*
 * Extends DialogContext with one public flag, IsRewardFree, which is false by default.
 */
using UnityEngine;

public class ScratcherDialogContext : DialogContext {

    public bool IsRewardFree = false;

}
