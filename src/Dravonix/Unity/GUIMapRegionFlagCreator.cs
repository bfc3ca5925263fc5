/*
 * Instantiates region flag markers from a prototype set. A flag type that has a prototype is
 * cloned under the parent at local origin and unit scale. A type without one yields null instead
 * of an error.
 */
using UnityEngine;

namespace Dravonix.Unity
{
    public class GUIMapRegionFlagCreator
    {
        private readonly GUIMapRegionFlagCreator.Prototype prototypes;

        public GUIMapRegionFlagCreator(Prototype prototypes)
        {
            prototypes.CheckValid();
            this.prototypes = prototypes;
        }

        public GameObject CreateUIRegionFlag(MapReginFlag type, Transform parent)
        {
            Global.Assert(prototypes != null);

            GameObject proto = prototypes.GetUIRegionFlagPrototype(type);
            GameObject clone = null;
            // Unmapped flag types return null, so callers such as UIMapRegion must handle a
            // missing flag object.
            if (proto != null)
            {
                clone = (GameObject)GameObject.Instantiate(proto);
                clone.SetActiveEx(true);
                clone.transform.parent = parent;
                clone.transform.localScale = Vector3.one;
                clone.transform.localPosition = Vector3.zero;
            }
            return clone;
        }
        
        public class Prototype
        {
            public GameObject regionActivityShowFlag;

            public void CheckValid()
            {
                Global.Assert(regionActivityShowFlag != null);
            }

            public GameObject GetUIRegionFlagPrototype(MapReginFlag type)
            {
                // Only the activity-show flag maps to a prototype; every other flag value falls
                // through to null.
                switch (type)
                {
                    case MapReginFlag.MAP_REGION_FLAG_ACTIVITY_SHOW:
                        return regionActivityShowFlag;
                }
                return null;
            }
        }
    }
}
