/*
 * Forwards player, difficulty and reset calls from a world block to the object placers and enemy
 * spawners among its children. Start caches both child arrays once, so children added later are
 * not reached, and calls made before Start find null arrays and do nothing.
 */
using UnityEngine;

#pragma warning disable 0168
public class Block_CS : MonoBehaviour {

    public Vector2 blockCoord;

    private Transform playerTransform;
    private ObjPlacer_CS[] objPlacers;
    private EnemySpawner_CS[] enemySpawners; 
    // Use this for initialization
    void Start () {

        objPlacers = GetComponentsInChildren<ObjPlacer_CS>();
        enemySpawners = GetComponentsInChildren<EnemySpawner_CS>();
    }

    /// <summary>
    /// Returns the cached array itself, which is null until Start has run.
    /// </summary>
    public EnemySpawner_CS[] GetEnemySpawner()
    {
        return enemySpawners;
    }
    public void Reset()
    {
        // Entries destroyed since Start compare equal to null in Unity and are skipped.
        if (objPlacers != null && objPlacers.Length > 0)
           for (int i = 0; i < objPlacers.Length; i++)
                if (objPlacers[i] != null)                
                    objPlacers[i].Reset();
    }



       
    public void SetPlayerTransform(Transform playerTransformRec)
    {

        playerTransform = playerTransformRec;
        if (objPlacers != null && objPlacers.Length > 0)
            for (int i = 0; i < objPlacers.Length; i++)
                if (objPlacers[i] != null)
                    objPlacers[i].SetPlayerTransform(playerTransform);
    }
    public void SetDifficult(float difficultRec)
    {
        if (enemySpawners != null && enemySpawners.Length > 0)
            for (int i = 0; i < enemySpawners.Length; i++)
                if (enemySpawners[i] != null)
                    enemySpawners[i].SetDifficult(difficultRec);
    }

}
