/*
 * Drives a top-down minimap for modes with two opponent cars. A coroutine runs once per frame,
 * keeping the map camera over the player's scaled position and turned with the player's heading.
 * It also moves a blip for each opponent still racing. InitMap must supply the tracked transforms
 * before the loop starts. RemoveCar and ResetMap switch opponents off and on, and StopMap or
 * MapOff end the loop on its next frame.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MiniMap : MonoBehaviour
{
    public Transform mapCam;

    public Transform placeHolder;

    public Transform playerPos;

    public Transform ai1Pos;

    public Transform ai2Pos;

    public Transform aiBlip1;

    public Transform aiBlip2;

    public Transform cpBlip;

    public GameObject aiPointer1;

    public GameObject aiPointer2;

    public GameObject cpPointer;

    public GameObject pointersGO;

    public bool ai1;

    public bool ai2;

    public float mapScale;

    public bool mapOn;

    public MiniMap()
    {
        ai1 = true;
        ai2 = true;
        mapScale = 0.125f;
    }

    public virtual void Awake()
    {
        // Modes 1 and 3 use no opponent map, so the pointers and this object are removed. Mode 2
        // keeps the opponents but drops the checkpoint blip and its pointer.
        if ((GameManager.instance.gameMode == 1 || GameManager.instance.gameMode == 3)) {
            UnityEngine.Object.Destroy(pointersGO);
            UnityEngine.Object.Destroy(gameObject);
        }
        if (GameManager.instance.gameMode == 2) {
            UnityEngine.Object.Destroy(cpBlip.gameObject);
            cpBlip = null;
            UnityEngine.Object.Destroy(cpPointer);
            cpPointer = null;
        }
    }

    public virtual void InitMap(Transform pP, Transform ai1P, Transform ai2P)
    {
        playerPos = pP;
        ai1Pos = ai1P;
        ai2Pos = ai2P;
        mapOn = true;
        StartCoroutine(UpdateMap());
    }

    public virtual void StopMap()
    {
        mapOn = false;
        playerPos = null;
    }

    public virtual void ResetMap()
    {
        // ai1Pos and ai2Pos are not restored here; after RemoveCar they stay on placeHolder until
        // InitMap passes new transforms.
        ai1 = true;
        ai2 = true;
        aiPointer1.SetActiveRecursively(true);
        aiPointer2.SetActiveRecursively(true);
        aiBlip1.gameObject.active = true;
        aiBlip2.gameObject.active = true;
    }

    public virtual void RemoveCar(int carNum)
    {
        if (carNum == 1) {
            // Any carNum other than 1 removes the second car. The position is parked on
            // placeHolder and the flag is cleared, so UpdateMap stops moving this blip.
            ai1Pos = placeHolder;
            ai1 = false;
            aiBlip1.gameObject.active = false;
            aiPointer1.SetActiveRecursively(false);
        }
        else {
            ai2Pos = placeHolder;
            ai2 = false;
            aiBlip2.gameObject.active = false;
            aiPointer2.SetActiveRecursively(false);
        }
    }

    public virtual void SetCheckPointBlip(Transform cpPos)
    {
        // Example: a checkpoint at world x 800 and z -240 lands at 100 and -30 on the map plane.
        float xVal = (cpPos.position.x * mapScale);
        float zVal = (cpPos.position.z * mapScale);
        cpBlip.position = new Vector3(xVal, 561f, zVal);
        cpBlip.rotation = cpPos.rotation;
        // Copies the checkpoint's rotation, then adds a quarter turn about its up axis.
        cpBlip.Rotate((Vector3.up * 90f));
    }

    public virtual IEnumerator UpdateMap()
    {
        while (mapOn) {
            float camPosX = (playerPos.position.x * mapScale);
            float camPosZ = (playerPos.position.z * mapScale);
            // The camera at height 600 sits above every blip; the blips at 561, 560 and 540 are
            // layered by their distance to it.
            mapCam.position = new Vector3(camPosX, 600f, camPosZ);
            float dir = playerPos.eulerAngles.y;
            mapCam.eulerAngles = new Vector3(90f, 0f, -dir);
            if (ai1) {
                float ai1PosX = (ai1Pos.position.x * mapScale);
                float ai1PosZ = (ai1Pos.position.z * mapScale);
                aiBlip1.position = new Vector3(ai1PosX, 560f, ai1PosZ);
            }
            if (ai2) {
                float ai2PosX = (ai2Pos.position.x * mapScale);
                float ai2PosZ = (ai2Pos.position.z * mapScale);
                aiBlip2.position = new Vector3(ai2PosX, 540f, ai2PosZ);
            }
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
