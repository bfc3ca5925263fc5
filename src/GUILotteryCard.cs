/*
 * Animates one reward slot in the lottery reveal: a card or item icon flies in on animationRoot,
 * then a birth effect and the purple effect appear. Init must run first, since it caches the
 * transform and the GUICardItemNormal that Reset and both PlayShowAnimation overloads use. Reset
 * hides the root, icon, label and every effect so the slot can be replayed. The card overload
 * first waits for SceneCardAcquire's acquire animation and may show soul stones instead of the
 * card.
 */
using System;
using System.Collections;
using UnityEngine;

using Dravonix;
using Dravonix.Unity;

public class GUILotteryCard: MonoBehaviour
{
    [HasComponent(typeof(GUICardItemNormal))]
    public GameObject card;
    public GameObject animationRoot;
    public UILabel   infoLabel;
    public GameObject birthEffect;
    public GameObject showRedEffect;
    public GameObject showGreenEffect;
    public GameObject showBlueEffect;
    public GameObject showYellowEffect;
    public GameObject showPurpleEffect;
    public GameObject[] flyEffects;

    /// <summary>
    /// Cached by Init and read to mirror the fly-in start position.
    /// </summary>
    [NonSerialized]
    public Transform trans;
    GUICardItemNormal uiCard;

    public void Init()
    {
        trans = transform;
        uiCard = card.GetComponentEx<GUICardItemNormal>();
    }

    public void Reset()
    {
        animationRoot.SetActiveEx(false);
        uiCard.SetActiveEx(false);
        infoLabel.SetActiveEx(false);
        birthEffect.SetActiveEx(false);

        //显示卡牌等级特效 红 绿 蓝 紫
        showRedEffect.SetActiveEx(false);
        showGreenEffect.SetActiveEx(false);
        showBlueEffect.SetActiveEx(false);
        showPurpleEffect.SetActiveEx(false);
        showYellowEffect.SetActiveEx(false);

        int countEffect = flyEffects.Length;
        for (int i = 0; i < countEffect; i++)
        {
            flyEffects[i].SetActiveEx(false);
        }
    }

    public IEnumerator PlayShowAnimation(DataCard item, Vector3 startPos, string soundName)
    {
        if (item == null)
            yield break;
        yield return Bean<SceneCardAcquire>.Instance.CardAcquiredAnim(item);
        // One randomly chosen fly effect is switched on; Reset turns them all off again.
        int randEffectIndex = Rand.RandomInt(0, flyEffects.Length - 1);
        flyEffects[randEffectIndex].SetActiveEx(true);
        animationRoot.SetActiveEx(true);
		// When the card came back as THROWED_BY_HIGHER_CARD, the icon shows its soul stone item
		// with the CardAddResult count and an X label instead of the card.
		if (item.CardAddResult.type == CardAddResult.AddTye.THROWED_BY_HIGHER_CARD)
		{
			DataItem stoneItem = new DataItem(item.ConfSuite.soul_stone_item_id, item.CardAddResult.count);
			uiCard.SetIcon(stoneItem.ToDisplayIconEx(null, null, false, false, 0, CardFlag.CARD_FLAG_NULL, 
				CardColor.CARD_COLOR_NULL, DisplayIconStatus.Normal, null, null, 
                (b)=>{ 
					// The tip callback shows the item tip when b is true and passes null to
					// ShowIconTip otherwise.
					Bean<UITipMan>.Instance.ShowIconTip(b? UIIconTip.ItemIconTip(stoneItem) : null); return true;}
            ));

			infoLabel.SetTextEx(string.Format("X{0}", stoneItem.count));
			infoLabel.SetActiveEx(true);
		}
		else
		{
			uiCard.SetIcon(item.ToDisplayIconEx(null, null, false, false, 0, CardFlag.CARD_FLAG_NULL, 
				CardColor.CARD_COLOR_NULL, DisplayIconStatus.Normal, null, ()=>{return true;}, 
                (b)=>{ 
					Bean<UITipMan>.Instance.ShowIconTip(b? UIIconTip.CardIconTip(item) : null); return true;}
            ));
		}
		uiCard.SetActiveEx(true);
        // Only y of the caller's start position is kept; x becomes the slot's negated local x, so
        // a slot at -200 starts at 200. For the centre slots, where x is near zero, 1 is used
        // instead.
        startPos.x = -trans.localPosition.x;
        if (Mathf.Abs(startPos.x) < 0.05)
            startPos.x = 1;
        if (!string.IsNullOrEmpty(soundName))
            AudioTrackPlayer.Instance.Play(soundName);
        // The end point halves the start x and y: a start of (200, 80) ends at (100, 40).
        Vector3 endVec = new Vector3(startPos.x / 2, startPos.y / 2, 0);
        yield return AnimationController.Transform.LineFly(animationRoot, startPos, 0.0f, endVec, Vector3.zero, 1.0f, 0.2f);
        birthEffect.SetActiveEx(true);
        // Each effect stage waits 0.1 s, so this overload ends 0.2 s after the fly; the item
        // overload stops right after showing the purple effect.
        yield return new WaitForSeconds(0.1f);
        //显示等级特效 
        showPurpleEffect.SetActiveEx(true);
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Same flow for a plain item, without the acquire animation, and always showing the count
    /// label.
    /// </summary>
    public IEnumerator PlayShowAnimation(DataItem item, Vector3 startPos, string soundName)
    {
        if (item == null)
            yield break;
        int randEffectIndex = Rand.RandomInt(0, flyEffects.Length - 1);
        flyEffects[randEffectIndex].SetActiveEx(true);
        animationRoot.SetActiveEx(true);
        uiCard.SetIcon(item.ToDisplayIconEx(null, null, false, false, 0, CardFlag.CARD_FLAG_NULL, CardColor.CARD_COLOR_NULL,
											DisplayIconStatus.Normal, null, null,
                                            (b)=>{ Bean<UITipMan>.Instance.ShowIconTip(b? UIIconTip.ItemIconTip(item) : null); return true;}));
        infoLabel.SetTextEx(string.Format("X{0}", item.count));
        uiCard.SetActiveEx(true);
		infoLabel.SetActiveEx(true);
        startPos.x = -trans.localPosition.x;
        if (Mathf.Abs(startPos.x) < 0.05)
            startPos.x = 1;
        if (!string.IsNullOrEmpty(soundName))
            AudioTrackPlayer.Instance.Play(soundName);
        Vector3 endVec = new Vector3(startPos.x / 2, startPos.y / 2, 0);
        yield return AnimationController.Transform.LineFly(animationRoot, startPos, 0.0f, endVec, Vector3.zero, 1.0f, 0.2f);
        birthEffect.SetActiveEx(true);
        yield return new WaitForSeconds(0.1f);
        //显示等级特效 
        showPurpleEffect.SetActiveEx(true);
    }
}
