/*
 * Drives a heading-up minimap for modes 1 and 3 that shows numbered markers in three colour sets
 * instead of opponent cars. A coroutine started by InitMap keeps the map camera over the player's
 * scaled position each frame until StopMap or MapOff clears mapOn. AddMarker and RemoveMarker
 * show, place and hide marker blips and their pointers by index, where type 1 is green, 2 is
 * yellow and 3 is red. CleanUpMap hides all of them at once.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MiniMapOther : MonoBehaviour
{
    public Transform mapCam;

    public Transform placeHolder;

    public Transform playerPos;

    public Transform[] greenMarkerBlips;

    public GameObject[] greenPointers;

    public Transform[] yellowMarkerBlips;

    public GameObject[] yellowPointers;

    public Transform[] redMarkerBlips;

    public GameObject[] redPointers;

    public GameObject pointersGO;

    public float mapScale;

    public bool mapOn;

    public MiniMapOther()
    {
        mapScale = 0.125f;
    }

    public virtual void Awake()
    {
        // Modes 0 and 2 belong to the opponent minimap, so this one and its pointers are
        // destroyed. Mode 3 starts with every marker hidden.
        if ((GameManager.instance.gameMode == 0 || GameManager.instance.gameMode == 2)) {
            UnityEngine.Object.Destroy(pointersGO);
            UnityEngine.Object.Destroy(gameObject);
        }
        if (GameManager.instance.gameMode == 3) {
            CleanUpMap();
        }
    }

    public virtual void InitMap(Transform pP)
    {
        playerPos = pP;
        mapOn = true;
        StartCoroutine(UpdateMap());
    }

    public virtual void StopMap()
    {
        mapOn = false;
        playerPos = null;
    }

    public virtual void CleanUpMap()
    {
        // Hides each blip and deactivates each pointer along with its children; an empty array
        // simply skips its loop.
        int i = 0;
        while (i < greenMarkerBlips.Length) {
            greenMarkerBlips[i].gameObject.active = false;
            ++i;
        }
        int j = 0;
        while (j < greenPointers.Length) {
            greenPointers[j].SetActiveRecursively(false);
            ++j;
        }
        int k = 0;
        while (k < yellowMarkerBlips.Length) {
            yellowMarkerBlips[k].gameObject.active = false;
            ++k;
        }
        int l = 0;
        while (l < yellowPointers.Length) {
            yellowPointers[l].SetActiveRecursively(false);
            ++l;
        }
        int m = 0;
        while (m < redMarkerBlips.Length) {
            redMarkerBlips[m].gameObject.active = false;
            ++m;
        }
        int n = 0;
        while (n < redPointers.Length) {
            redPointers[n].SetActiveRecursively(false);
            ++n;
        }
    }

    public virtual void AddMarker(int mType, int mNum, Vector3 mPos)
    {
        // mNum indexes the chosen colour's arrays, so a value outside them throws. An mType other
        // than 1 to 3 changes nothing.
        if (mType == 1) {
            greenMarkerBlips[mNum].gameObject.active = true;
            greenPointers[mNum].SetActiveRecursively(true);
            // Only x and z are replaced, so the blip keeps its own height. Transform.position
            // returns a copy, hence the read, edit and write back. Example: mPos (400, 10, -80)
            // puts the blip at 50 and -10.
            float xVal = (mPos.x * mapScale);
            Vector3 greenPosX = greenMarkerBlips[mNum].position;
            greenPosX.x = xVal;
            greenMarkerBlips[mNum].position = greenPosX;
            float zVal = (mPos.z * mapScale);
            Vector3 greenPosZ = greenMarkerBlips[mNum].position;
            greenPosZ.z = zVal;
            greenMarkerBlips[mNum].position = greenPosZ;
        }
        if (mType == 2) {
            yellowMarkerBlips[mNum].gameObject.active = true;
            yellowPointers[mNum].SetActiveRecursively(true);
            float xVal = (mPos.x * mapScale);
            Vector3 yellowPosX = yellowMarkerBlips[mNum].position;
            yellowPosX.x = xVal;
            yellowMarkerBlips[mNum].position = yellowPosX;
            float zVal = (mPos.z * mapScale);
            Vector3 yellowPosZ = yellowMarkerBlips[mNum].position;
            yellowPosZ.z = zVal;
            yellowMarkerBlips[mNum].position = yellowPosZ;
        }
        if (mType == 3) {
            redMarkerBlips[mNum].gameObject.active = true;
            redPointers[mNum].SetActiveRecursively(true);
            float xVal = (mPos.x * mapScale);
            Vector3 redPosX = redMarkerBlips[mNum].position;
            redPosX.x = xVal;
            redMarkerBlips[mNum].position = redPosX;
            float zVal = (mPos.z * mapScale);
            Vector3 redPosZ = redMarkerBlips[mNum].position;
            redPosZ.z = zVal;
            redMarkerBlips[mNum].position = redPosZ;
        }
    }

    public virtual void RemoveMarker(int mType, int mNum)
    {
        // Hides the blip and its pointer but leaves their positions as they are; a later AddMarker
        // sets them again.
        if (mType == 1) {
            greenMarkerBlips[mNum].gameObject.active = false;
            greenPointers[mNum].SetActiveRecursively(false);
        }
        if (mType == 2) {
            yellowMarkerBlips[mNum].gameObject.active = false;
            yellowPointers[mNum].SetActiveRecursively(false);
        }
        if (mType == 3) {
            redMarkerBlips[mNum].gameObject.active = false;
            redPointers[mNum].SetActiveRecursively(false);
        }
    }

    public virtual IEnumerator UpdateMap()
    {
        while (mapOn) {
            // Uses the same scaling as the markers: a player at world x 800 puts the camera at x
            // 100, 600 units up. The camera is rolled by the negated heading so the map turns with
            // the player.
            float camPosX = (playerPos.position.x * mapScale);
            float camPosZ = (playerPos.position.z * mapScale);
            mapCam.position = new Vector3(camPosX, 600f, camPosZ);
            float dir = playerPos.eulerAngles.y;
            mapCam.eulerAngles = new Vector3(90f, 0f, -dir);
            yield return null;
        }
    }

    public virtual void MapOff()
    {
        mapOn = false;
    }

    public virtual void Main()
    {
    }
}
