using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level result screen. It creates its LevelResultCtrl and drives it: Show pays the new stars'
/// gems and plays the star animation; each frame the ctrl handles the back key.
/// </summary>
public class LevelResultDialog : BaseDialog
{
    // Stars, highlights and both particle arrays go together, one entry a star.
    public Image[] Stars;
    public Image[] StarHighlights;
    public ParticleSystem[] StarParticle;
    public ParticleSystem[] StarBlinkParticle;
    public GemPanel GemPanel;
    // Shaken as each star lands.
    public CanvasGroup CanvasGroup;
    public Button ButtonVideo;
    public Button ButtonNextLevel;
    public GemReward GemReward;

    /// <summary>
    /// Gems won by this result, summed by the ctrl's SetLevelGem.
    /// </summary>
    public int LevelGem { get; set; }

    public LevelResultContext DialogContext { get; private set; }

    private LevelResultCtrl ctrl;

    public override void Show(DialogContext context)
    {
        base.Show(context);
        // The context must be a LevelResultContext, otherwise this cast throws.
        DialogContext = (LevelResultContext)context;
        if (ctrl == null)
        {
            ctrl = new LevelResultCtrl(this);
        }
        ctrl.LevelResultAnimation.Start();
        ctrl.LevelResultAnimation.PlayEnterAnime();
        // The gems are counted before the stars animate, so the gem animation at its end shows them.
        ctrl.SetLevelGem();
        ctrl.LevelResultAnimation.ShowStarAnime();
    }

    protected override void Update()
    {
        base.Update();
        if (ctrl != null)
        {
            ctrl.Update();
        }
    }
}
