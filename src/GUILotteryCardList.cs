/*
 * Builds and plays the lottery result layout under cardArea: one centred slot for single rolls and
 * ten slots for ten-roll draws, all cloned from prefabCard. Init must run before Reset or either
 * play method, since it creates the GUILotteryCard slots and calls their Init. The play methods
 * run each slot's show animation in turn, starting from flySrc's local position. Hide destroys the
 * created children, so Init is needed again before reuse.
 */
using System.Collections;
using System.Collections.Generic;

using Dravonix;
using Dravonix.Unity;
using UnityEngine;

public class GUILotteryCardList : MonoBehaviour
{
    public GameObject prefabCard;
    public GameObject cardArea;
    public Transform flySrc;
    public Transform flyTargetCenter;
    List<GUILotteryCard> tenRollCardList;
    GUILotteryCard oneRollCard;
    public const float CARD_WIDTH = 100;
    public const float CARD_HEIGHT = 100;

    public void Init()
    {
        cardArea.ClearAllChild();
        // The prefab is active only while cloning, so the clones start active while the template
        // itself stays hidden.
        prefabCard.SetActiveEx(true);
        InitOneRollCard();
        InitTenRollCardList();
        prefabCard.SetActiveEx(false);
    }

    public void Hide()
    {
        cardArea.ClearAllChild();
    }

    public void Reset()
    {
        ResetOneRollCard();
        ResetTenRollCardList();
    }

    void InitOneRollCard()
    {
        GameObject one = GameObject.Instantiate(prefabCard, Vector3.zero, Quaternion.identity) as GameObject;
        one.transform.parent = cardArea.transform;
        one.transform.localPosition = Vector3.zero;
        one.transform.localScale = Vector3.one;
        one.transform.localRotation = Quaternion.identity;
        oneRollCard = one.GetComponentEx<GUILotteryCard>();
        oneRollCard.Init();
    }

    void InitTenRollCardList()
    {
        // Pre-filled with ten nulls so the loop can assign by index.
        tenRollCardList = new List<GUILotteryCard>{ null, null, null, null, null, null, null, null, null, null, };
        for (int i = 0; i < 10; i++)
        {
            GameObject ten = GameObject.Instantiate(prefabCard, Vector3.zero, Quaternion.identity) as GameObject;
            Vector3 pos = CalcTenRollCardPos(i);
            ten.transform.parent = cardArea.transform;
            ten.transform.localPosition = pos;
            ten.transform.localScale = Vector3.one;
            ten.transform.localRotation = Quaternion.identity;
            GUILotteryCard guiTentRollCard = ten.GetComponentEx<GUILotteryCard>();
            tenRollCardList[i] = guiTentRollCard;
            tenRollCardList[i].Init();
        }
    }

    Vector3 CalcTenRollCardPos(int i)
    {
        // Two rows of five, 100 apart: x is -200, -100, 0, 100, 200 and y is 60 for slots 0 to 4
        // and -60 for 5 to 9, so slot 7 sits at (0, -60).
        return new Vector3((i % 5) * CARD_WIDTH - 200, i < 5 ? 60 : -60, 0);
    }

    void ResetOneRollCard()
    {
        if (oneRollCard != null)
        {
            oneRollCard.Reset();
        }
    }

    void ResetTenRollCardList()
    {
        // Null slots are skipped.
        List<GUILotteryCard>.Enumerator e = tenRollCardList.GetEnumerator();
        while (e.MoveNext())
        {
            if (e.Current != null)
            {
                e.Current.Reset();
            }
        }
    }

    public IEnumerator PlayOneRollShowAnimation(List<DataCard> cardList, List<DataItem> itemList)
    {
        if (oneRollCard != null)
        {
            // Only the first entry is shown, a card takes priority over an item, and no sound is
            // passed.
            if (cardList.Count > 0)
            {
                yield return oneRollCard.PlayShowAnimation(cardList[0], flySrc.localPosition, null);
            }
            else if (itemList.Count > 0)
            {
                yield return oneRollCard.PlayShowAnimation(itemList[0], flySrc.localPosition, null);
            }
        }
    }

    public IEnumerator PlayTenRollShowAnimation(List<DataCard> cardList, List<DataItem> itemList, LotteryType lotteryType)
    {
        int countCardList = cardList.Count;
        int countItemList = itemList.Count;
        int totalCount = countCardList + countItemList;
        // Shared index space: values below the card count pick a card, the rest pick itemList at
        // value minus card count, so with 7 cards a value of 8 selects itemList[1].
        List<int> randList = MathUtil.GetRandList(totalCount);
        string soundName = string.Empty;
        // Cash and FriendShip have their own sounds; every other lottery type uses the VIP sound.
        if (lotteryType == LotteryType.LotteryType_Cash)
            soundName = Config.sound.tenRollCashLottery;
        else if (lotteryType == LotteryType.LotteryType_FriendShip)
            soundName = Config.sound.tenRollFriendLottery;
        else
            soundName = Config.sound.tenRollVipLottery;
        int i = 0;
        foreach (var card in tenRollCardList)
        {
            if (card != null)
            {
                if (randList[i] < countCardList)
                {
                    // Each slot's animation is waited on before the next starts, so the ten slots
                    // reveal one after another.
                    yield return card.PlayShowAnimation(cardList[randList[i]], flySrc.localPosition, soundName);
                }
                else
                {
                    yield return card.PlayShowAnimation(itemList[randList[i] - countCardList], flySrc.localPosition, soundName);
                }
                // i advances only for non-null slots, so the random values are consumed in slot
                // order.
                ++i;
            }
        }
    }
}
