/*
 * Animates the result dialog's stars, highlights, buttons and gem reward with DOTween. Start must
 * run first so each star's position and scale is recorded. PlayEnterAnime then hides and clears
 * every star slot. ShowStarAnime drops the earned stars one after another, and when its sequence
 * completes it starts the looping highlights and then AnimShowCat, which scales in the buttons and
 * triggers the gem reward.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine.UI;

public class LevelResultAnimation
{
    private LevelResultDialog view;


    private Vector2[] starPositions;
    /// <summary>
    /// These are the recorded original scales, which ShowStarAnime uses to start each star at three
    /// times its size and shrink it back.
    /// </summary>
    private Vector3[] starOriScales;

    public LevelResultAnimation(LevelResultDialog view)
    {
        this.view = view;

    }

    public void Start()
    {
        this.starPositions = new Vector2[view.Stars.Length];
        this.starOriScales = new Vector3[view.Stars.Length];
        for (var i = 0; i < view.Stars.Length; i++)
        {
            this.starPositions[i] = view.Stars[i].rectTransform.anchoredPosition;
            this.starOriScales[i] = view.Stars[i].transform.localScale;
        }
    }

    /// <summary>
    /// Leaves every star slot inactive and transparent, so the next ShowStarAnime starts from a
    /// known state.
    /// </summary>
    public void PlayEnterAnime()//each time we open dialog we need dispose here
    {
        for (var i = 0; i < view.Stars.Length; i++)
        {
            view.Stars[i].gameObject.SetActive(false);
            view.StarParticle[i].gameObject.SetActive(false);
            view.Stars[i].SetAlpha(0);
            view.StarHighlights[i].SetAlpha(0);
            view.StarBlinkParticle[i].gameObject.SetActive(false);
        }
    }

    public void ShowStarAnime()
    {


        view.GemPanel.canvasGroup.DOFade(1, 0.4f);

        for (var i = 0; i < view.Stars.Length; i++)
        {
            view.Stars[i].gameObject.SetActive(true);
            // Every star is activated at triple scale, but only the first starNum animate down and
            // fade in, so the rest stay enlarged at zero alpha.
            view.Stars[i].transform.localScale = this.starOriScales[i]*3;
        }
        var sequence = DOTween.Sequence();

        for (var i = 0; i < view.DialogContext.starNum; i++)
        {
            // This is a copy of the loop index, so each closure sees its own star; for example,
            // index 0 plays UI_Score_Star1.
            int index = i;
            sequence.Append(view.Stars[i].transform.DOScale(this.starOriScales[i], 0.4f).SetEase(Ease.InExpo).OnComplete(
                () => {
                    view.CanvasGroup.transform.DOShakePosition(0.3f, new Vector3(20, 0, 0), 30, 90.0f, false, true);
                    SoundHelper.PlaySound("UI_Score_Star" + (index + 1), 0.35f);
                    view.StarParticle[index].gameObject.SetActive(true);
                    view.StarParticle[index].Play();
                }
                ));
            // Join runs the fade alongside the scale just appended, so each star fades in while it
            // shrinks, and the stars land in turn.
            sequence.Join(view.Stars[i].DOFade(1, 0.3f).SetEase(Ease.Linear));
        }

        // Loop effects, buttons and gems start only after the last star lands. With zero stars
        // this runs at once. The gems show once, from AnimShowCat, after the buttons.
        sequence.OnComplete(() =>
        {

            this.ShowLoopEffect();

            this.AniEndLogic();
        });

        sequence.Play();
    }
    public void ShowLoopEffect()
    {

        //loop
        for (var i = 0; i < view.DialogContext.starNum; i++)
        {
            //loop blink
            view.StarBlinkParticle[i].gameObject.SetActive(true);
            view.StarBlinkParticle[i].Play();
        }
        var sequence = DOTween.Sequence();
        //light
        for (var i = 0; i < view.DialogContext.starNum; i++)
        {
            // Each earned star fades its highlight in, holds for 0.2 s, then fades out, one star
            // after another; with two stars one cycle lasts 2 × 1.4 = 2.8 s, and SetLoops(-1)
            // repeats it endlessly.
            sequence.Append(view.StarHighlights[i].DOFade(1, 0.6f));
            sequence.AppendInterval(0.2f);
            sequence.Append(view.StarHighlights[i].DOFade(0, 0.6f));
        }
        sequence.SetLoops(-1);
        sequence.Play();
    }

    public void  AnimShowCat()
    {
        var sequence = DOTween.Sequence();
        // With the video button, the gems show 0.25 s after it scales in, and the next-level
        // button waits a further 3 s; otherwise the next-level button comes first.
        if (GiftManager.Instance.IsShowWinpageVideoButton())
        {
            sequence.Append(view.ButtonVideo.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack));
            sequence.AppendCallback(() =>
            {
                view.ButtonVideo.gameObject.GetComponent<PlayButtonAnim>().enabled = true;
            });
            sequence.AppendInterval(0.25f);
            sequence.AppendCallback(() =>
            {
                ShowGemAnimation(view.LevelGem);
            });

            sequence.AppendInterval(3f);
            sequence.Append(view.ButtonNextLevel.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack));
        }
        else
        {

            sequence.Append(view.ButtonNextLevel.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack));
            sequence.AppendInterval(0.25f);
            sequence.AppendCallback(() =>
            {
                ShowGemAnimation(view.LevelGem);
            });
        }
            
        
    

        sequence.Play();
    }
    public void ShowGemAnimation(int num)
    {
        // Nothing plays unless the new star count beats the previous best, the same rule
        // SetLevelGem uses.
        if (view.DialogContext.starNum<=view.DialogContext.lastStarNum)
        {
            return;
        }
        view.GemReward.PlayAimation(num, view.GemPanel);
    }

    private void AniEndLogic()
    {
        AnimShowCat();
    }
}
