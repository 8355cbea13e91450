/*
 * On awake, swaps the main music to challengeMusic in game modes 1 and 2, then tunes the active
 * terrain's detail from the stored terrain quality and removes itself.
 */
using UnityEngine;

[System.Serializable]
public class QualityManager : MonoBehaviour
{

    public AudioClip challengeMusic;

    public QualityManager()
    {
    }

    public virtual void Awake()
    {
        if (GameManager.instance.gameMode == 1 || GameManager.instance.gameMode == 2)
            GameManager.instance.mainMusic.clip = challengeMusic;
        SetTerrain();
    }

    public virtual void SetTerrain()
    {
        // Quality 1 keeps the terrain's own settings; 0 trades detail for speed with a coarser
        // heightmap and shorter tree ranges, and 2 does the opposite.
        if (StatusManager.instance.pTerrainQ != 1)
        {
            if (StatusManager.instance.pTerrainQ == 0)
            {
                Terrain.activeTerrain.heightmapPixelError = 15;
                Terrain.activeTerrain.basemapDistance = 450;
                Terrain.activeTerrain.treeDistance = 1000;
                Terrain.activeTerrain.treeBillboardDistance = 100;
                Terrain.activeTerrain.treeMaximumFullLODCount = 10;
            }
            if (StatusManager.instance.pTerrainQ == 2)
            {
                Terrain.activeTerrain.heightmapPixelError = 3;
                Terrain.activeTerrain.basemapDistance = 1000;
                Terrain.activeTerrain.treeDistance = 2500;
                Terrain.activeTerrain.treeBillboardDistance = 500;
                Terrain.activeTerrain.treeMaximumFullLODCount = 50;
            }
        }
        // Only this component is removed, not its GameObject, so the settings are applied once.
        UnityEngine.Object.Destroy(this);
    }

}
