/*
 * Keeps a 3x3 grid of 30-unit world blocks around the player, built from randomly chosen prefabs.
 * SetPlayerTransform reads the player position, runs WorldGeneration, and then hands the transform
 * to every active block. WorldGeneration finds the block the player stands on, destroys blocks
 * beyond one step from it, and fills empty grid cells through AddABlock. SetDifficult and
 * GetEnemySpawner reach the same active list, so they cover only blocks present at the time of the
 * call.
 */
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0168
public class BlocksController_CS : MonoBehaviour {

    /// <summary>
    /// Blocks keyed by blockCoord, the centre of each block in the container's local x/z plane.
    /// </summary>
    public List<Block_CS> blocksActive = new List<Block_CS>();
    List<Block_CS> blocksNotActive = new List<Block_CS>();

    public List<Block_CS> blocksPrefabs = new List<Block_CS>();

    public List<Block_CS> blocksRiverHPrefabs = new List<Block_CS>();
    public List<Block_CS> blocksRiverVPrefabs = new List<Block_CS>();

    public List<Block_CS> blocksHomeViewPrefabs = new List<Block_CS>();

    public Block_CS blockStart;
    public Transform blocksContainer;
    Block_CS actualBlock;
    Vector2 playerPos;

    Transform playerTransform;


    /// <summary>
    /// block_side is the grid spacing, and block_mid_side is half of it, used to test whether the
    /// player is inside a block.
    /// </summary>
    int genLenght = 20;
    int block_side = 30;
    int block_mid_side = 15;

    int riverDim = 3;
    bool riverV;

    public bool homeViewFlag = true;

	// Use this for initialization
	void Start () {
        

        if (Random.value < 0.5f)                        
            riverV=true;                        
        else
            riverV=false;
      
      

    }

	// Update is called once per frame
	void Update () {
	}

    public void SetPlayerTransform(Transform playerTransformRec)
    {

        playerTransform = playerTransformRec;
        // The z axis is stored in playerPos.y, so later comparisons match it against blockCoord.y.
        playerPos = new Vector2(playerTransform.localPosition.x, playerTransform.localPosition.z);

        WorldGeneration();
        // Runs after WorldGeneration so that newly added blocks also receive the transform.
        for (int i = 0; i < blocksActive.Count; i++)
        {           
            blocksActive[i].SetPlayerTransform(playerTransform);
        }
    }
    public void SetDifficult(float difficultRec)
    {
        for (int i = 0; i < blocksActive.Count; i++)
        {
            blocksActive[i].SetDifficult(difficultRec);
        }
    }
    public List<EnemySpawner_CS> GetEnemySpawner()
    {
        List<EnemySpawner_CS> enemySpawners = new List<EnemySpawner_CS>();
        for (int i = 0; i < blocksActive.Count; i++)
        {
            EnemySpawner_CS[] enemySpawnersTemp = blocksActive[i].GetEnemySpawner();
            if (enemySpawnersTemp != null)
                for (int j = 0; j < enemySpawnersTemp.Length; j++)
                {
                    enemySpawners.Add(enemySpawnersTemp[j]);
                }
        }
        return enemySpawners;
    }
    void WorldGeneration()
    {
        for (int i = 0; i < blocksActive.Count; i++)
        {
            // Bounds are strict: with a block at (0,0) the player must lie between -15 and 15 on
            // both axes, and a point exactly on an edge matches no block.
            if (playerPos.x < blocksActive[i].blockCoord.x + block_mid_side && playerPos.x > blocksActive[i].blockCoord.x - block_mid_side &&
                playerPos.y < blocksActive[i].blockCoord.y + block_mid_side && playerPos.y > blocksActive[i].blockCoord.y - block_mid_side)
            {

                actualBlock = blocksActive[i];
                // Ends the search at the first matching block.
                i = blocksActive.Count;
            }
        }




        
        // Keeps only blocks within one grid step of actualBlock; with actualBlock at (30,0), a
        // block at (90,0) exceeds 60 and is removed, while one at (60,30) stays.
        for (int k = 0; k < blocksActive.Count; k++)
        {

            bool removeBlock=false;

            if (blocksActive[k].blockCoord.x > actualBlock.blockCoord.x + block_side)
                removeBlock=true;
            else if (blocksActive[k].blockCoord.x < actualBlock.blockCoord.x - block_side)
                removeBlock=true;
            else if (blocksActive[k].blockCoord.y > actualBlock.blockCoord.y + block_side)
                removeBlock=true;
            else if (blocksActive[k].blockCoord.y < actualBlock.blockCoord.y - block_side)
                removeBlock=true;


            if (removeBlock)
            {
                Block_CS block = blocksActive[k];
                blocksActive.Remove(block);
                // Reset runs before Destroy so the block's object placers are reset before the
                // object goes away.
                block.Reset();
                GameObject.Destroy(block.gameObject);


                // Removing shifts the later entries down, so the scan restarts from index 0 after
                // the loop increment.
                k = -1;


            }

        }

        int posX = 0;
        int posY = 0;

        int side = 1;

        // Visits all nine cells around actualBlock; for actualBlock at (30,60), x runs over 0, 30
        // and 60, and y over 30, 60 and 90.
        for (int x = -side; x <= side; x++)
        {
            for (int y = -side; y <= side; y++)
            {
                posX = (int)actualBlock.blockCoord.x + x * block_side;
                posY = (int)actualBlock.blockCoord.y + y * block_side;

                // Coordinates are cast to int on both sides, so fractional coordinates compare by
                // their truncated values.
                if (blocksActive.Find(b => (int)b.blockCoord.x == posX && (int)b.blockCoord.y == posY) == null)
                {
                    AddABlock(posX, posY);
                }
                
            }
        }

    }

    public void SetHomeView(bool homeViewFlag_Rec)
    {
        homeViewFlag= homeViewFlag_Rec;
    }

    void AddABlock(int posX,int posY)
    {

        int index;
        Block_CS block;

        // The prefab list depends on homeViewFlag at the moment of the call, so SetHomeView
        // affects only blocks created later.
        if (!homeViewFlag)
        {
            // Random.Range with ints excludes the upper bound, so the index falls in the list, and
            // the chosen list must not be empty.
            index = Random.Range(0, blocksPrefabs.Count);
            block = Instantiate(blocksPrefabs[index]) as Block_CS;
        } 
        else
        {
            index = Random.Range(0, blocksHomeViewPrefabs.Count);
            block = Instantiate(blocksHomeViewPrefabs[index]) as Block_CS;
        }

        block.transform.parent = blocksContainer;
        block.transform.localPosition = new Vector3(posX, 0, posY);
        blocksActive.Add(block);

        // blockCoord is set to the same values as localPosition so that later grid lookups find
        // this block.
        block.blockCoord = new Vector2(posX, posY);

        block.gameObject.SetActive(true);

    }

    void AddARiverBlockV(int posX, int posY)
    {
        int index;
        Block_CS block;

        index = 0;

        // Always uses the first vertical river prefab.
        block = Instantiate(blocksRiverVPrefabs[index]) as Block_CS;
        
        block.transform.parent = blocksContainer;
        block.transform.localPosition = new Vector3(posX, 0, posY);

        blocksActive.Add(block);

        block.blockCoord = new Vector2(posX, posY);
        block.gameObject.SetActive(true);

    }
    void AddARiverBlockH(int posX, int posY)
    {
        int index;
        Block_CS block;

        index = 0;

        // Always uses the first horizontal river prefab.
        block = Instantiate(blocksRiverHPrefabs[index]) as Block_CS;

        block.transform.parent = blocksContainer;
        block.transform.localPosition = new Vector3(posX, 0, posY);

        blocksActive.Add(block);

        block.blockCoord = new Vector2(posX, posY);
        block.gameObject.SetActive(true);

    }

    void RemoveABlock()
    {
    }
}
