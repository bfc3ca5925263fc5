/*
 * Supplies gallery card groups to a list view through IDataProvoider. The groups come from
 * CmdGallery once. RefreshSelf refreshes each group against the chosen id, and totals the
 * collected and maximum counts for GetCountInfo. It then re-sorts with SortByAwardState and
 * rebuilds the map from group config id to list position. Every entry is cast to
 * CmdGallery.CardGalleryGroup, so the list must hold only that type.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Dravonix;
using Dravonix.Unity;
using Dravonix.UI;

public class GalleryGroupList : IDataProvoider
{
    private List<IDisplayIcon> groupList;
    private Dictionary<int, int> groupListIndexSet; // 由于在图鉴中调整了顺序，所以这里需要索引来记录原始ID

    private int maxCount;
    private int gotCount;

    public GalleryGroupList(CmdGallery cmd, Action<int> action = null)
    {
        groupList = cmd.GetGroupData(action).ToList();
        groupListIndexSet = new Dictionary<int, int>();
        // The map is built here so the indexer works before any RefreshSelf.
        RefreshIndexSet();
    }

    public void RefreshSelf(int curChooseId)
    {
        // Both totals start at zero, so repeated refreshes do not add up.
        gotCount = 0;
        maxCount = 0;

        CmdGallery.CardGalleryGroup group = null;
        for(int i = 0, count = groupList.Count; i < count; i++)
        {
            group = groupList[i] as CmdGallery.CardGalleryGroup;
            group.Refresh(curChooseId);

            gotCount += group.GroupGotCount();
            maxCount += group.GroupMaxCount();
        }

        // The sort comes first because the map stores positions after sorting.
        groupList.Sort(SortByAwardState);
        RefreshIndexSet();
    }

    public string GetCountInfo()
    {
        return string.Format("{0}/{1}", gotCount, maxCount);
    }

    #region IDataProvoider
    public int Count
    {
        get { return groupList.Count; }
    }

    public object this[int index]
    {
        get
        {
            // The index is looked up as a key of groupListIndexSet, which holds group config ids,
            // and the group at the mapped position is returned. A key not in the map throws
            // KeyNotFoundException.
            return groupList[groupListIndexSet[index]];
        }
    }

    public IEnumerator GetEnumerator()
    {
        // Enumerates in sorted list order and does not use the map.
        return groupList.GetEnumerator();
    }
    #endregion

    void RefreshIndexSet()
    {
        int index = 0;
        foreach(var one in groupList)
        {
            var cur = one as CmdGallery.CardGalleryGroup;
            // Existing keys are overwritten, so rebuilding needs no Clear while the same groups
            // stay in the list.
            groupListIndexSet[cur.Conf.id] = index;

            index ++;
        }
    }

    public static int SortByAwardState(IDisplayIcon _a, IDisplayIcon _b)
    {
        CmdGallery.CardGalleryGroup a = _a as CmdGallery.CardGalleryGroup;
        CmdGallery.CardGalleryGroup b = _b as CmdGallery.CardGalleryGroup;

        // Higher SortNum comes first, and ties go by ascending config id. For SortNums 2 and 5, b
        // − a = 3, so the 5 goes first. For equal SortNums with ids 7 and 4, 7 − 4 = 3, so id 4
        // goes first.
        if(a.SortNum() == b.SortNum())
        {
            return a.Conf.id - b.Conf.id;
        }

        return b.SortNum() - a.SortNum();
    }
}
