/*
 * Holds inspector references to the map's UI root, the global and activity map roots, their
 * cameras and areas, the region map variants, the panels and the marker objects; it defines no
 * behavior of its own.
 */
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

public class GUIMap : MonoBehaviour
{
    public GameObject mapUiRoot;
    public GameObject globalMapRoot;
    public GameObject globalMapCamera;
    public GameObject[] globalMapAreas;
    public GameObject globalMapRoad;
    public GameObject activityMapRoot;
    public GameObject activityMapCamera;
    public GameObject activityMapArea;
    public GameObject regionMapNormal;
    public GameObject regionMapBoss;
    public GameObject regionActivity;
    public GameObject regionActivityFlag;
    public GameObject mapPanels;
    public GameObject flagPos;
    public Collider doNothingCollider;
    public GameObject bgRoot;
    public GameObject newestIcon;
}
