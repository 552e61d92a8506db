/*
 * Shows queued spirit changes one at a time on a label that slides in and out.
 * ShowSpiritDiffAnimation takes the first amount from HomeScreen.SpiritDiffAmount, colours it by
 * sign and plays the tween forward. Update counts TIME_SHOW seconds and then plays the tween in
 * reverse. OnTweenFinish then starts the next queued amount once the reverse has begun, so the
 * queue drains one entry per slide until it is empty.
 */
using UnityEngine;

public class HomeCurrencyExt: MonoBehaviour
{
    // PROPERTIES
    private const float TIME_SHOW = 3f;            // waktu ketika notifikasi ditampilkan

    public TweenPosition tweenPos;
    public UILabel LabelSpirit;
    public UILabel LabelSpiritDiff;
    private bool isTweening    = false;            // sedang proses animasi / tidak 
    private bool isTweeningForward = false;        // animasi sedang forward / reverse
    private float elapsed;                         // waktu tampil

    public void OpenPopupSpirit()
    {
        PopupSpiritInfo.ShowPopup();
    }

    public void ShowSpiritDiffAnimation()
    {
        // An empty queue ends the chain that OnTweenFinish restarts after each slide.
        if (HomeScreen.SpiritDiffAmount.Count <= 0) return;

        int spiritDiff          = HomeScreen.SpiritDiffAmount[0];
        Color spiritDiffColor   = (spiritDiff < 0) ? UtilColor.GetInstance().colorSpiritDiffMinus : UtilColor.GetInstance().colorSpiritDiffPlus;

        LabelSpiritDiff.text    = UtilGeneral.GetDiffValue(spiritDiff);
        LabelSpiritDiff.color   = spiritDiffColor;
        
        elapsed                 = 0;
        isTweening              = true;
        isTweeningForward       = true;

        HomeScreen.SpiritDiffAmount.RemoveAt(0);
        tweenPos.PlayForward();
    }

    /// <summary>
    /// This is ignored while the forward flag is set, so only the end of the reverse slide moves on
    /// to the next amount.
    /// </summary>
    public void OnTweenFinish()
    {
        if(!isTweeningForward)
        {
            isTweening = false;
            ShowSpiritDiffAnimation();
        }
    }

    public void UpdateData()
    {
        LabelSpirit.text = UtilTextFormat.FormatNumber(UserSelf.GetInstance().spirit);
    }

    private void Update()
    {
        if (isTweening && isTweeningForward)
        {
            elapsed += Time.deltaTime;

            if (elapsed >= TIME_SHOW)
            {
                isTweeningForward = false;
                tweenPos.PlayReverse();
            }
        }
    }
}
