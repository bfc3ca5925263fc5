/*
 * Instantiates map-region UI from prefab prototypes. The constructor asserts that both prototype
 * objects are set. CreateUIRegion clones the prototype for a region type under a parent and resets
 * its local scale and position. It routes multi-touch events to a shared target when one is given,
 * then returns the clone's GUIMapRegion component.
 */
using System.ComponentModel;
using UnityEngine;

namespace Dravonix.Unity
{
    public class GUIMapRegionCreator
    {
        private readonly GUIMapRegionCreator.Prototype prototypes;
        private readonly GameObject multiTouchEventTarget;

        public GUIMapRegionCreator(Prototype prototypes, GameObject multiTouchEventTarget)
        {
            prototypes.CheckValid();
            this.prototypes = prototypes;
            this.multiTouchEventTarget = multiTouchEventTarget;
        }

        public GUIMapRegion CreateUIRegion(RegionType type, Transform parent)
        {
            Global.Assert(prototypes != null);

            GameObject proto = prototypes.GetUIRegionPrototype(type); 
            GameObject clone = (GameObject)GameObject.Instantiate(proto);
            clone.SetActiveEx(true);
            // Scale and position are reset after parenting so the clone sits at the parent's
            // origin at unit scale.
            clone.transform.parent = parent;
            clone.transform.localScale = Vector3.one;
            clone.transform.localPosition = Vector3.zero;
            if (multiTouchEventTarget != null)
            {
                // Reuses a dispatcher the prefab already has and adds one only when it has none.
                UIMultiTouchDispatcher dispatcher = clone.GetComponent<UIMultiTouchDispatcher>() ?? clone.AddComponent<UIMultiTouchDispatcher>();
                dispatcher.target = multiTouchEventTarget;
            }
            return clone.GetComponentEx<GUIMapRegion>(ErrorBehaviour.LogError);
        }

        public class Prototype
        {
            public GameObject regionMapNormal;
            public GameObject regionMapBoss;

            public void CheckValid()
            {
                Global.Assert(regionMapNormal != null);
                Global.Assert(regionMapBoss != null);
            }

            public GameObject GetUIRegionPrototype(RegionType type)
            {
                // Only REGION_WORLD_MAP has a prototype here. Any other type throws
                // InvalidEnumArgumentException, so callers must not request it.
                switch (type)
                {
                    case RegionType.REGION_WORLD_MAP:
                        return regionMapNormal;
                }
                throw (new System.ComponentModel.InvalidEnumArgumentException());
            }
        }
    }
}
