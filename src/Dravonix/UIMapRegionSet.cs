/*
 * Binds the world map's UI areas and the activity area to the map data and controls their
 * visibility. Init stores the UI objects, fetches the MapMan and ActivityMan instances,
 * initialises each area with its region and flag creators, and then fills the world areas. Init
 * must run first, because the lookups and updates read the fields it sets. UpdateView refills the
 * world areas by index from MapMan.WorldAreas and wires each region's click to OnClickRegion. Show
 * and hide either switch every region of an area at once or hand a routine that changes regions
 * one after another to Co.Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Dravonix.Unity;

namespace Dravonix
{
    public class UIMapRegionSet
    {
        public GUIMapArea[] uiWorldAreas;
        public GUIMapArea uiActivityArea;
        public GameObject road;

        /// <summary>
        /// Raised with the map region whose UI was clicked. UpdateRegion wires each filled slot to
        /// it, and a null handler makes clicks do nothing.
        /// </summary>
        public Action<Dravonix.MapRegion> OnClickRegion;

        public UIMapRegionSet() { }

        private MapMan mapMan;
        private ActivityMan activityMan;


        public void Init(
            GUIMapArea[] uiWorldAreas, GUIMapArea uiActivityArea, GameObject road,
            Dravonix.Unity.GUIMapRegionCreator worldCreator,
            Dravonix.Unity.GUIMapRegionCreator activityCreator,
            Dravonix.Unity.GUIMapRegionFlagCreator regionFlagCreator)
        {
            mapMan = Bean<MapMan>.Instance;
            activityMan = Bean<ActivityMan>.Instance;

            this.road = road;

            this.uiWorldAreas = uiWorldAreas;
            this.uiActivityArea = uiActivityArea;

            foreach (GUIMapArea uiArea in uiWorldAreas)
            {
                uiArea.Init(worldCreator, regionFlagCreator);
            }
            // The activity area gets its own creator but is not filled here, because
            // UpdateWorldMapArea covers only the world areas.
            uiActivityArea.Init(activityCreator, regionFlagCreator);

            UpdateWorldMapArea();
        }

        public void UpdateView()
        {
            UpdateWorldMapArea();
        }


        public GUIMapArea GetActivityArea()
        {
            return uiActivityArea;
        }

        /// <summary>
        /// Looks up the UI area by the map area's areaIndex; call HasWorldArea first to check that
        /// a slot exists for that index.
        /// </summary>
        public GUIMapArea GetWorldArea(Dravonix.MapArea area)
        {
            return CollectionUtils.GetItemEx(uiWorldAreas, area.areaIndex);
        }

        /// <summary>
        /// True when areaIndex is below the number of UI world areas, so map areas beyond the UI's
        /// slots have no view.
        /// </summary>
        public bool HasWorldArea(Dravonix.MapArea area)
        {
            return area.areaIndex < uiWorldAreas.Length;
        }

        public Transform GetRegionTransform(int regionId, bool isActivity)
        {
            var region = mapMan.GetRegion(regionId);
            // GetGUIMapArea returns null for world areas without a UI, and so does this.
            // isActivity is unused, since the area decides.
            GUIMapArea uiArea = GetGUIMapArea(region.area);
            return uiArea != null ? uiArea.GetRegionTransfrom(region) : null;
        }

        /// <summary>
        /// Every activity area shares the single activity UI area. World areas map by index, and an
        /// index past the UI's slots gives null.
        /// </summary>
        public GUIMapArea GetGUIMapArea(Dravonix.MapArea area)
        {
            if (area.IsActivity)
            {
                return uiActivityArea;
            }
            else if (HasWorldArea(area))
            {
                return uiWorldAreas[area.areaIndex];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Takes the region icon's bounds and converts them from the scene camera's space to the
        /// NGUI camera's space. A region with no UI gives a default Bounds with zero centre and
        /// size.
        /// </summary>
        public Bounds GetRegionBounds(int regionId, bool isActivity)
        {
            var transformOfIcon = GetRegionTransform(regionId, isActivity);
            if (transformOfIcon == null)
            {
                return new Bounds();
            }
            var bounds = Dravonix.Unity.TutorialMan.GetBounds(new Transform[] { transformOfIcon });
            bounds = bounds.TransformBounds(NGUITools.FindCameraForLayer(Dravonix.Unity.UiMan.LayerScene), NGUITools.FindCameraForLayer(Dravonix.Unity.UiMan.LayerNGUI));
            return bounds;
        }

        /// <summary>
        /// Searches linearly by world-space distance to each world area's transform. The first of
        /// several equally near areas wins, and an empty array gives null.
        /// </summary>
        public GUIMapArea GetNearestGlobalMapArea(Vector3 pivot)
        {
            float minDistance = float.MaxValue;
            GUIMapArea area = null;

            foreach (var a in uiWorldAreas)
            {
                var d = (a.transform.position - pivot).magnitude;
                if (d < minDistance)
                {
                    minDistance = d;
                    area = a;
                }
            }

            return area;
        }

        /// <summary>
        /// When immediate is true, every region of the area switches at once; otherwise the regions
        /// change one by one through SetAreaVisibleRoutine.
        /// </summary>
        public void SetActivityVisible(bool visible, bool immediate)
        {
            if (visible)
            {
                ShowArea(uiActivityArea, immediate);
            }
            else
            {
                HideArea(uiActivityArea, immediate);
            }
        }

        /// <summary>
        /// The road follows the world areas' visibility and switches at once, even when the areas
        /// animate.
        /// </summary>
        public void SetWorldVisible(bool visible, bool immediate)
        {
            foreach (var worldArea in uiWorldAreas)
            {
                if (visible)
                {
                    ShowArea(worldArea, immediate);
                }
                else
                {
                    HideArea(worldArea, immediate);
                }
            }

            if (visible)
            {
                ShowRoad();
            }
            else
            {
                HideRoad();
            }
        }

        public void SetVisible(MapRegion region, bool visible, bool immediate)
        {
            var uiRegion = GetRegion(region);
            if (uiRegion != null)
            {
                uiRegion.SetVisible(visible, immediate);
            }
        }

        /// <summary>
        /// Indexes the area's uiRegions by regionIndex. A world region whose area has no UI slot
        /// gives null, while an activity region goes to the activity area.
        /// </summary>
        public Dravonix.Unity.UIMapRegion GetRegion(MapRegion mapRegion)
        {
            if (mapRegion.IsWorld)
            {
                if (HasWorldArea(mapRegion.area))
                {
                    return GetWorldArea(mapRegion.area).uiRegions[mapRegion.regionIndex];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return GetActivityArea().uiRegions[mapRegion.regionIndex];
            }
        }

        /// <summary>
        /// Plays the cloud unlock animation for world areas only, then waits 1.4 seconds in every
        /// case. Callers yielding on it therefore pause for the same time whatever the area.
        /// </summary>
        public IEnumerator ShowUnlockArea(MapArea area)
        {
            if (area.IsWorld)
            {
                GetWorldArea(area).CloudUnlockAnimation();
            }
            yield return new WaitForSeconds(1.4f);
        }

        /// <summary>
        /// Covers a world area with its clouds again; activity areas are left as they are.
        /// </summary>
        public void SetAreaLock(MapArea area)
        {
            if (area.IsWorld)
            {
                GetWorldArea(area).CloudShow();
            }
        }
        /// <summary>
        /// Each world area of the UI shows the map's area of its index; the config has no
        /// settings of areas.
        /// </summary>
        private void UpdateWorldMapArea()
        {
            List<Dravonix.MapArea> areas = mapMan.WorldAreas;
            for (int i = 0; i < uiWorldAreas.Length; i++)
            {
                UpdateWorldMapArea(uiWorldAreas[i], i < areas.Count ? areas[i] : null, null);
            }
        }

        /// <summary>
        /// The area's regions in its slots, in their order, and the slots beyond them empty; an
        /// area none of whose regions is open stays under its clouds.
        /// </summary>
        private void UpdateWorldMapArea(GUIMapArea area, Dravonix.MapArea mapArea, ConfMapArea confArea)
        {
            // Slot i shows mapArea.regions[i]; for example, an area with 3 regions in 5 slots
            // fills slots 0 to 2 and clears slots 3 and 4.
            area.mapArea = mapArea;
            for (int i = 0; i < area.uiRegions.Count; i++)
            {
                UpdateRegion(area.uiRegions[i], mapArea != null && i < mapArea.regions.Count ? mapArea.regions[i] : null);
            }
            // All() is true for an empty region list, so an area with no regions also stays under
            // its clouds.
            if (mapArea == null || mapArea.regions.All(r => mapMan.GetRegionState(r.regionid) == MapRegionState.MAP_REGION_STATE_LOCK))
            {
                area.CloudShow();
            }
            else
            {
                area.CloudHide();
            }
        }

        private void UpdateRegion(Dravonix.Unity.UIMapRegion uiMapRegion, Dravonix.MapRegion region)
        {
            if (region != null)
            {
                // Each filled slot takes its look from the region config type, its lock state from
                // MapMan and its flag from ActivityMan. The click closure captures this region and
                // is replaced on every update, so a reused slot reports its current region.
                uiMapRegion.SetUI(region.Conf.type);
                uiMapRegion.SetState(mapMan.GetRegionState(region.regionid));
                uiMapRegion.SetUIFlag(activityMan.GetRegionUIFlag(region.regionid));
                uiMapRegion.OnClick = () =>
                    {
                        if (OnClickRegion != null)
                        {
                            OnClickRegion(region);
                        }
                    };
            }
            else
            {
                uiMapRegion.ClearUI();
            }
        }

        private void ShowArea(GUIMapArea area, bool immediate)
        {
            if (immediate)
            {
                foreach (Dravonix.Unity.UIMapRegion region in area.uiRegions)
                {
                    region.SetVisible(true, true);
                }
            }
            else
            {
                Dravonix.Unity.Co.Start(SetAreaVisibleRoutine(area, true));
            }
        }

        private void HideArea(GUIMapArea area, bool immediate)
        {
            if (immediate)
            {
                foreach (Dravonix.Unity.UIMapRegion region in area.uiRegions)
                {
                    region.SetVisible(false, true);
                }
            }
            else
            {
                Dravonix.Unity.Co.Start(SetAreaVisibleRoutine(area, false));
            }
        }

        private void ShowRoad()
        {
            road.SetActiveEx(true);
        }

        private void HideRoad()
        {
            road.SetActiveEx(false);
        }

        /// <summary>
        /// Shows or hides regions in list order with non-immediate animation. It waits
        /// MAP_ICON_MLUTI_ANIM_DELAY seconds between regions when that value is positive; otherwise
        /// the loop runs through without waiting.
        /// </summary>
        private IEnumerator SetAreaVisibleRoutine(GUIMapArea area, bool visible)
        {
            foreach (var r in area.uiRegions)
            {
                r.SetVisible(visible, false);

                if (Dravonix.Unity.AnimationConst.MAP_ICON_MLUTI_ANIM_DELAY > 0)
                {
                    yield return new WaitForSeconds(Dravonix.Unity.AnimationConst.MAP_ICON_MLUTI_ANIM_DELAY);
                }
            }
        }
    }
}
