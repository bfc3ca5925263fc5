/*
 * Keeps a map area's region objects and cloud overlays in a Unity scene. Init builds one
 * UIMapRegion per entry in regions, in the same order, so it must run before Clear or
 * GetRegionCount. The cloud methods pass show or hide to every cloud object and can restart their
 * animators.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dravonix.Unity
{
	public class GUIMapArea : MonoBehaviour
	{
		public GameObject[] regions;
		public GameObject[] clouds;
		
		[NonSerialized]
		public List<UIMapRegion> uiRegions;
		
		[NonSerialized]
		public MapArea mapArea;
		
		private ConfMapArea conf;

		public void Init(GUIMapRegionCreator creator, GUIMapRegionFlagCreator flagCreator)
		{
			// Filled in regions order, so a list index equals the matching regions index.
			uiRegions = new List<UIMapRegion>(regions.Length);
			foreach(var region in regions)
			{
				uiRegions.Add(new UIMapRegion(creator, flagCreator, region.transform));
			}
		}

		public void CloudShow()
		{
			ShowCloud(true);
		}

		public void CloudHide()
		{
			ShowCloud(false);
		}

		public void CloudUnlockAnimation()
		{
			ShowCloud(true);
			ActiveCloudAniamtion();
		}

		public void Clear()
		{
			foreach(var r in uiRegions)
			{
				r.ClearUI();
			}
		}
		
		public int GetRegionCount()
		{
			return this.uiRegions.Count;
		}
		
		public Transform GetRegionTransfrom(int regionIndex)
		{
			// Negative or too-large indices return null instead of throwing.
			if(regionIndex >=0 && regionIndex < regions.Length)
			{
				return regions[regionIndex].transform;
			}
			
			return null;
		}
		public Transform GetRegionTransfrom(MapRegion region)
		{
			return GetRegionTransfrom(region.regionIndex);
		}
		
		public Vector3 GetPosition()
		{
			return transform.position;
		}

		private void ActiveCloudAniamtion()
		{
			if(clouds == null)
			{
				return;
			}

			foreach(var cloud in clouds)
			{
				// Null entries and clouds without an Animator are skipped.
				var cloudAnimate = cloud != null ? cloud.GetComponent<Animator>() : null;
				if(cloudAnimate != null)
				{
					cloudAnimate.enabled = true;
					// Layer 0 is read below, so animators with no layers are left alone.
					if(cloudAnimate.layerCount > 0)
					{
						// Restarts the current layer-0 state at a random normalized time from 0 to
						// 0.1, so clouds start slightly out of step.
						cloudAnimate.Play(cloudAnimate.GetCurrentAnimatorStateInfo(0).nameHash, 0, UnityEngine.Random.Range(0f, 0.1f));
					}
				}
			}
		}

		private void ShowCloud(bool show)
		{
			if(clouds == null)
			{
				return;
			}

			foreach(var cloud in clouds)
			{
				cloud.SetActiveEx(show);
			}
		}
	}

}
