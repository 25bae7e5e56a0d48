/*
 * Shows a countdown number that fades out and grows within each second; Awake registers the static
 * instance and hides the text, then each UpdateShow call shows it for the remaining time.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownSprite : MonoBehaviour
{
    [SerializeField] private Text _countDownText;

    public static CountDownSprite Instance;
    void Awake()
    {
        Instance = this;
        _countDownText.gameObject.SetActive(false);
    }

    public void UpdateShow(float timer)
    {

        if (_countDownText.gameObject.activeSelf == false)
            _countDownText.gameObject.SetActive(true);

        _countDownText.text = ((int) timer).ToString();

        float fraction = timer % 1;
        // For a timer of 2.25, the text reads 2, alpha is 0.25 and the parent's scale is 1.75.
        _countDownText.color = new Color(_countDownText.color.r,_countDownText.color.g,_countDownText.color.b,timer % 1);
        _countDownText.transform.parent.localScale = new Vector3(1 - fraction + 1,1 - fraction + 1, 1);
    }
}
