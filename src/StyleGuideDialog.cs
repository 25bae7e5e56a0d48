/*
 * Shows a tutorial panel in place of the game. Start hides every button under the controller's HUD
 * child. StepTwo then hides the shape root and the controller and shows the panel, and Start sets
 * the style-guide flag afterwards. Closing the panel reactivates the controller, destroys this
 * dialog, clears the flag and retries the level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StyleGuideDialog : MonoBase
{
	[SerializeField]
	private GameObject _tutePanel;

	[SerializeField]
	private Button _buttonClose;

    [SerializeField]
    Image Main_bg;

	private GameObject shape;

	private GameObject ctrl;

	private GameObject hud;

	private StyleGuideLogic logic;

	private Transform showPanel;

	void Awake()
	{
		// On pad screens the panel is adapted in Awake, before Start shows it.
		if (_tutePanel && ScreenHelper.isPad())
		{
			ScreenHelper.HighlyAdapted(_tutePanel.gameObject);
		}
	}

	// Use this for initialization
	void Start ()
	{
		ctrl     = GameController.Instance.gameObject;
		// Start needs an object tagged ShapeRoot, because StepTwo dereferences it.
		shape    = GameObject.FindGameObjectWithTag ("ShapeRoot");
        Main_bg.sprite = Singleton<GameCtrl>.Instance.TextureConfig.BackGroundTextrue;

        Transform hud = ctrl.transform.Find("HUD");
        Button[] buttons = hud.GetComponentsInChildren<Button>();
        foreach (Button button in buttons)
        {
            button.gameObject.SetActive(false);
        }

        StepTwo();

        Singleton<GameCtrl>.Instance.IsHasStyleGuide = true;

	}

	public void StepTwo()
	{
		shape.gameObject.SetActive (false);
		ctrl.gameObject.SetActive (false);
		_tutePanel.SetActive (true);
		_buttonClose.onClick.AddListener (delegate() {
            ctrl.SetActive(true);
            gameObject.SetActive(false);
            Destroy(gameObject);
            Singleton<GameCtrl>.Instance.IsHasStyleGuide = false;
            Singleton<GameCtrl>.Instance.RetryLevel();

        });
	}
}
