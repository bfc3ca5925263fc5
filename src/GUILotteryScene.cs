/*
 * Loads and animates the 3D lottery location for a lottery type. LoadLotteryScene must run first:
 * it picks the box object and location name for the type, swaps the Location resources in
 * ResourceMan and clones the loaded location. PlayEnterAnimation then shows the box, plays the
 * enter clip and starts the looping stand clip. Roll clips play once and wait for their length
 * plus one second. OnDisable destroys the cloned location and releases the Location resources.
 */
using System.Collections;
using UnityEngine;

using Dravonix;
using Dravonix.Unity;

public class GUILotteryScene : MonoBehaviour
{
    public Camera cameraLottery;

    public string cashLocation;
    public string friendLocation;
    public string vipLocation;

    public GameObject cashBox;
    public GameObject friendBox;
    public GameObject vipBox;

    public GameObject sceneBg;

    public string enterAnim;
    public string rollOneAnim;
    public string rollTenAnim;
    public string standAnim;

    Animation boxAnimation;
    GameObject lotteryBox;
    string lotterySceneName;
    GameObject sceneLocation;

    //场景加载 初始化
    void OnEnable()
    {
        // Cleared so the Animation component is looked up again from the current box.
        boxAnimation = null;
        HideBoxesAndBg();
    }

    //场景卸载 初始化
    void OnDisable()
    {
        if (sceneLocation != null)
        {
            GameObject.Destroy(sceneLocation);
        }
        Bean<ResourceMan>.Instance.MarkDelloc(ResourceMan.Reason.Location);
        Bean<ResourceMan>.Instance.UnloadUnused();
        HideBoxesAndBg();
    }

    void HideBoxesAndBg()
    {
        cashBox.SetActiveEx(false);
        friendBox.SetActiveEx(false);
        vipBox.SetActiveEx(false);
        sceneBg.SetActiveEx(false);
    }

    public void SetSceneBgShow(bool beShow)
    {
        sceneBg.SetActiveEx(beShow);
    }

    public IEnumerator LoadLotteryScene(LotteryType lotteryType)
    {
        // A type other than Cash, FriendShip or VIP leaves the previously chosen box and name in
        // place.
        ConnectLotteryBoxAndSceneName(lotteryType);

        // Previous Location allocations are marked for release before the new bundle and its
        // dependents are marked, then LoadAndUnload applies both.
        Bean<ResourceMan>.Instance.MarkDelloc(ResourceMan.Reason.Location);
        string file = BundlePath.GetByName(lotterySceneName);
        ResourceMan resMan = Bean<ResourceMan>.Instance;
        resMan.MarkAllocMainAndDependent(file, ResourceMan.Reason.Location);
        resMan.LoadAndUnload();
        sceneLocation = Bean<BundleLoader>.Instance.CloneLoaded<GameObject>(file);
        // On failure only an error is logged; sceneLocation stays null and the box objects are
        // untouched.
        if (sceneLocation == null)
        {
            LogMan.Error("Load Lottery Scene Fail: {0}", lotterySceneName);
            yield break;
        }
    }

    public IEnumerator PlayEnterAnimation()
    {
        lotteryBox.SetActiveEx(true);
        CheckAndExtractBoxAnimation();
        yield return PlayAnimation(enterAnim);
        yield return PlayStandAnimation();
    }

    public IEnumerator PlayStandAnimation()
    {
        if (lotteryBox != null)
        {
            if (boxAnimation != null)
            {
                if (boxAnimation[standAnim] != null)
                {
                    // The stand clip loops, and the coroutine returns after one frame without
                    // waiting for it.
                    boxAnimation.wrapMode = WrapMode.Loop;
                    boxAnimation.Play(standAnim);
                }
            }
        }
        yield return null;
    }

    public IEnumerator PlayRollOneAnimation()
    {
        yield return PlayAnimation(rollOneAnim);
    }

    public IEnumerator PlayRollTenAnimation()
    {
        yield return PlayAnimation(rollTenAnim);
    }

    IEnumerator PlayAnimation(string aniName)
    {
        CheckAndExtractBoxAnimation();
        if (lotteryBox != null)
        {
            if (boxAnimation != null)
            {
                if (boxAnimation[aniName] != null)
                {
                    boxAnimation.wrapMode = WrapMode.Once;
                    boxAnimation.Play(aniName);
                    // Waits for the clip length plus one second, so a 2.5 s clip holds for 3.5 s.
                    // A missing box, component or clip waits only one frame.
                    yield return new WaitForSeconds(boxAnimation[aniName].length + 1);
                }
            }
        }
        yield return null;
    }

    void CheckAndExtractBoxAnimation()
    {
        if (boxAnimation == null)
        {
            // Fetched once and then cached until OnEnable clears it.
            boxAnimation = lotteryBox.GetComponentInChildrenEx<Animation>();
        }
    }

    void ConnectLotteryBoxAndSceneName(LotteryType lotteryType)
    {
        if (lotteryType == LotteryType.LotteryType_Cash)
        {
            lotteryBox = cashBox;
            lotterySceneName = cashLocation;
        }
        else if (lotteryType == LotteryType.LotteryType_FriendShip)
        {
            lotteryBox = friendBox;
            lotterySceneName = friendLocation;
        }
        else if (lotteryType == LotteryType.LotteryType_VIP)
        {
            lotteryBox = vipBox;
            lotterySceneName = vipLocation;
        }
    }
}
