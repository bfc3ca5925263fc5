/*
 * Manages one dungeon's icon on the region map. The constructor creates a normal icon under the
 * given transform. Icons for the new and cleared animations are cloned from the map's prefabs when
 * those animations run. Every icon is filled from the current Conf and from DungeonMan's access,
 * clear and star state, and ShowIcon switches which icon is active, ending on the normal one.
 */
using System.Collections;
using Dravonix;
using Dravonix.UI;
using Dravonix.Unity;
using UnityEngine;

public class UIRegionMapIconWraper
{
    private GUIRegionMapIcon iconNormal;
    private GUIRegionMapIcon iconNew;
    private GUIRegionMapIcon iconStar;

    private readonly Transform trans;
    private readonly GUIRegionMap map;
    private ConfDungeon conf;

    public UIRegionMapIconWraper(Transform trans, GUIRegionMap map)
    {
        this.trans = trans;
        this.map = map;
        CreateAsNormal();
    }

    /// <summary>
    /// Must be set before UpdateIcon or either animation, because filling an icon reads the
    /// config's id, icon, type and name.
    /// </summary>
    public ConfDungeon Conf
    {
        get { return conf; }
        set { conf = value; }
    }

    public void UpdateIcon()
    {
        SetDungeonIconAndInfo(iconNormal);
    }

    public GUIRegionMapIcon GetDefaultIcon()
    {
        return iconNormal;
    }

    public IEnumerator ShowClearedAnim(int oldStar, int newStar)
    {
        // A new star icon is cloned on every call, replacing the previous reference.
        iconStar = CreateIcon(map.regionMapStar);
        if (iconStar == null) yield break;
        SetDungeonIconAndInfo(iconStar);
        ShowIcon(iconStar);
        // Stars already earned are shown at once with their animators disabled, so only newly
        // earned stars animate.
        for (int i = 0; i < 3; ++i)
        {
            iconStar.stars[i].SetActiveEx(i < oldStar);
            if (i < oldStar)
            {
                foreach (Animator anim in iconStar.stars[i].GetComponentsInChildren<Animator>())
                {
                    anim.enabled = false;
                }
                iconStar.stars[i].GetComponentInChildren<UISprite>().SetActiveEx(true);
            }
        }
        yield return new WaitForSeconds(0.5f);
        // Example: oldStar 0 and newStar 2 shows star 0 and waits 0.7 seconds, then shows star 1
        // and waits 0.3. Starting from oldStar 1, every step waits 0.3.
        for (int i = oldStar; i < newStar; ++i)
        {
            iconStar.stars[i].SetActiveEx(true);
            yield return new WaitForSeconds(i == 0 ? 0.7f : 0.3f);
        }
        ShowIcon(iconNormal);
    }

    public IEnumerator ShowNewAnim()
    {
        iconNew = CreateIcon(map.regionMapNew);
        if (iconNew == null) yield break;
        SetDungeonIconAndInfo(iconNew);
        // The new icon is filled but stays hidden for half a second. It then shows for one second
        // before the normal icon returns.
        yield return new WaitForSeconds(0.5f);
        ShowIcon(iconNew);
        yield return new WaitForSeconds(1f);
        ShowIcon(iconNormal);
    }

    private void ShowIcon(GUIRegionMapIcon icon)
    {
        if (icon != null)
        {
            iconNormal.SetActiveEx(iconNormal == icon);
            iconStar.SetActiveEx(iconStar == icon);
            iconNew.SetActiveEx(iconNew == icon);
        }
    }

    private void CreateAsNormal()
    {
        iconNormal = CreateIcon(map.regionMapNormal);
    }

    private GUIRegionMapIcon CreateIcon(GameObject proto)
    {
        GameObject go = Object.Instantiate(proto) as GameObject;
        var icon = go.GetComponentEx<GUIRegionMapIcon>(ErrorBehaviour.LogError);
        if (icon != null)
            icon.gameObject.SetParent(trans, false);
        return icon;
    }

    private void SetDungeonIconAndInfo(GUIRegionMapIcon mapIcon)
    {
        if (mapIcon == null)
            return;
        var man = Bean<DungeonMan>.Instance;
        var accessible = man.IsAccessible(conf);
        var isNew = !man.IsCleared(conf.id);
        // Copies the normal icon's local position so every variant lines up over it.
        mapIcon.transform.localPosition = iconNormal.transform.localPosition;
        mapIcon.icon.SetAtlasAndSprite(conf.icon);
        mapIcon.icon.SetDarkenEx(!accessible);
        mapIcon.background.SetDarkenEx(!accessible);
        mapIcon.background.SetSpriteNameEx(FrameSprite(conf.dungeon_type));
        mapIcon.title.SetTextEx(conf.Name);
       
        mapIcon.newEffect.SetActiveEx(isNew);
        // Inaccessible dungeons hide every star and leave the star backgrounds as they were.
        if (!accessible)
        {
            foreach (var star in mapIcon.stars)
            {
                star.SetActiveEx(false);
            }
        }
        else
        {
            bool star1 = man.HasGotStar(conf.id, 0);
            bool star2 = man.HasGotStar(conf.id, 1);
            bool star3 = man.HasGotStar(conf.id, 2);
            // Star backgrounds appear when any of the three stars is earned and hide when none is.
            foreach (var starbg in mapIcon.starBackgrounds)
            {
                starbg.SetActiveEx(star1 || star2 || star3);
            }
            if (!star1 && !star2 && !star3)
            {
                foreach (var star in mapIcon.stars)
                {
                    star.SetActiveEx(false);
                }
            }
            else
            {
                mapIcon.stars[0].SetActiveEx(star1);
                mapIcon.stars[1].SetActiveEx(star2);
                mapIcon.stars[2].SetActiveEx(star3);
            }
        }
    }

    private string FrameSprite(ConfDungeon.DungeonType dungeonType)
    {
        // Big boss, little boss and tutorial dungeons each get their own frame sprite; every other
        // type uses the default frame.
        switch (dungeonType)
        {
            case ConfDungeon.DungeonType.DUNGEON_TYPE_BIGBOSS:
                return "bossframe_04";
            case ConfDungeon.DungeonType.DUNGEON_TYPE_LITTLEBOSS:
                return "bossframe_03";
            case ConfDungeon.DungeonType.DUNGEON_TYPE_TUTORIAL:
                return "bossframe_01";
            default:
                return "bossframe_02";
        }
    }
}
