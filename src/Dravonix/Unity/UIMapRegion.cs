/*
 * Owns the UI for one map region under a fixed parent transform. It creates the region widget and
 * an optional flag through the two creators, and replaces them only when the requested type
 * changes. It forwards state, visibility and state-change animation to the widget, and relays
 * clicks on the widget through the public OnClick action.
 */
using System;
using Dravonix.UI;
using UnityEngine;

namespace Dravonix.Unity
{
    public class UIMapRegion
    {
        /// <summary>
        /// Set by the owner; while it is null, clicks are dropped.
        /// </summary>
        public Action OnClick;

        private readonly GUIMapRegionCreator creator;
        private readonly GUIMapRegionFlagCreator flagCreator;
        private readonly Transform parent;
        private RegionType type;
        private GUIMapRegion ui;
        private GameObject uiFlag;
        private MapReginFlag flagType;

        public UIMapRegion(GUIMapRegionCreator creator, GUIMapRegionFlagCreator flagCreator, Transform parent)
        {
            this.creator = creator;
            this.flagCreator = flagCreator;
            this.parent = parent;
        }

        public void SetUI(RegionType type)
        {
            // The widget is rebuilt only on a type change; calling again with the same type keeps
            // it. ClearUI also removes the flag, which then needs SetUIFlag again.
            if (ui != null && this.type != type)
            {
                ClearUI();
            }
            if (ui == null)
            {
                AttachUI(type);
            }
            this.type = type;
        }

        public void SetUIFlag(MapReginFlag type)
        {
            if (uiFlag != null && flagType != type)
            {
                UnityEngine.Object.Destroy(uiFlag);
                uiFlag = null;
            }
            // The flag creator returns null for types without a prototype. For those types uiFlag
            // stays null and creation is retried on every call.
            if (uiFlag == null)
            {
                AttachUIFlag(type);
            }
            flagType = type;
        }

        public void ClearUI()
        {
            if (ui != null)
                UnityEngine.Object.Destroy(ui.gameObject);
            ui = null;

            if (uiFlag != null)
            {
                UnityEngine.Object.Destroy(uiFlag);
            }
            uiFlag = null;
        }

        public void SetState(MapRegionState state)
        {
            if (ui != null)
            {
                ui.ShowState(state);
            }
        }

        public void SetVisible(bool visible, bool immediate)
        {
            if (ui != null)
            {
                ui.SetVisible(visible);
            }

            if (uiFlag != null)
            {
                uiFlag.SetActiveEx(visible);
            }
        }

        public Vector3 GetPosition()
        {
            return parent.position;
        }

        public System.Collections.IEnumerator SwitchStateAnim(MapRegionState from, MapRegionState to)
        {
            // Yields the widget's animation so a coroutine caller waits for it; with no widget the
            // coroutine ends at once.
            if (ui != null)
                yield return ui.SwitchStateWithAnimation(from, to);
        }

        private void AttachUI(RegionType regionType)
        {
            ui = this.creator.CreateUIRegion(regionType, this.parent);
            // Registers the relay rather than OnClick itself, so the owner can replace OnClick
            // after creation.
            ui.OnClick(OnClickUI);
        }

        private void AttachUIFlag(MapReginFlag regionFlagType)
        {
            uiFlag = this.flagCreator.CreateUIRegionFlag(regionFlagType, this.parent);
        }

        private void OnClickUI()
        {
            if (OnClick != null)
            {
                OnClick();
            }
        }
    }
}
