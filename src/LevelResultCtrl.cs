/*
 * Runs the result dialog's logic. Escape returns to the level list and reports the event, unless a
 * spin or scratcher dialog is showing. SetLevelGem awards diamonds for stars above the previous
 * best. The constructor creates the dialog's animation helper and caches the level config root.
 */
using System.Collections.Generic;
using UnityEngine;
public class LevelResultCtrl
{

	private LevelResultDialog view;
	private LevelConfigRoot root;

    public LevelResultCtrl(LevelResultDialog view)
    {
        this.view = view;

        this.LevelResultAnimation = new LevelResultAnimation(view);
        this.root = Singleton<SaveDateCtrl>.Instance.ConFigRoot;


    }
    public LevelResultAnimation LevelResultAnimation { get; set; }


	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !MonoSingleton<DialogUtil>.Instance.IsDialogShowing("SpinRewardDialog") && !MonoSingleton<DialogUtil>.Instance.IsDialogShowing("ScratcherCardDialog"))
		{
            SoundHelper.Button();
            SceneNavigator.GotoLevelList(true, true);
            StatisticsLogic(view.GetDialogName(), "level");
        }
	}
    public void StatisticsLogic(string name,string pageEventName)
	{
		PlatformUtils.ReportEvent(name, pageEventName, UserBehaviour.Instance.LevelName);
        UserBehaviorUtil.TrackUserBehavior(name, pageEventName, true);
	}
   
    public void SetLevelGem()
    {
        if (view.DialogContext.starNum<= view.DialogContext.lastStarNum)
        {
            return;
        }
        int level = Singleton<SaveDateCtrl>.Instance.GetCurrentLevelIndex(UserBehaviour.Instance.UserData.CurrentLevel);
        List<int> diamonds = root.levels.Find(p => p.id == level).diamond_output;
        // Only stars above the previous best pay out: with lastStarNum 1 and starNum 3,
        // diamonds[2] and diamonds[1] are added to LevelGem, which accumulates here instead of
        // being reset, and the total goes to the diamond count.
        for (int i = view.DialogContext.starNum; i >= 1; i--)
        {
            if (i > view.DialogContext.lastStarNum)
            {
                view.LevelGem += diamonds[i - 1];
            }
        }
        Singleton<DiamondSystemModel>.Instance.DiamondSystemdata().DiamondNum += view.LevelGem;
    }
}
