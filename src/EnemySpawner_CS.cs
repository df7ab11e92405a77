/*
 * Spawns pooled enemies at this object's position on a timer that shortens with difficulty. Update
 * counts time and, on each elapsed period, spawns with a 70% chance. SpawnEnemy plays a pooled
 * particle effect first, and CreateEnemy follows half a second later. It activates a random enemy
 * and sends it the stored difficulty, then a reset message.
 */
using UnityEngine;

#pragma warning disable 0168
public class EnemySpawner_CS : MonoBehaviour {


    float spawnTimeDef = 5f;
    /// <summary>
    /// Stays at 15 seconds until SetDifficult replaces it.
    /// </summary>
    float spawnTime = 15;
    float spawnTimer = 0;

    public string[] enemiesNames;

    float difficult;
    // Use this for initialization
    void Start () {
        // Replaces any names assigned in the inspector with these two resource paths.
        enemiesNames = new string [2];
        enemiesNames[0] = "Enemies/Enemies_1/EnemyCar_1";
        enemiesNames[1] = "Enemies/Enemies_1/EnemyDalek";
        		
	}
	
	// Update is called once per frame
	void Update () {
        if (gameObject.activeInHierarchy)
        {
            spawnTimer += Time.deltaTime;

            if (spawnTimer > spawnTime)
            {
                // Resetting to zero discards the overshoot beyond spawnTime.
                spawnTimer = 0;
                if (Random.value < 0.7f)
                    SpawnEnemy();
            }
        }
    }

    public void SpawnEnemy()
    {
        GameObject particlesOBJ = Pooling_CS.Instance.GetReusableObj("Enemies/EnemyParticlesCreation_1");
        particlesOBJ.transform.position = transform.position;
        particlesOBJ.transform.localRotation = Quaternion.identity;

        BuildingsPartilesCollision_CS buildingsParticlesSelf = particlesOBJ.GetComponent<BuildingsPartilesCollision_CS>();
        particlesOBJ.SetActive(true);
        buildingsParticlesSelf.Set();

        // The delay lets the particle effect play before the enemy appears.
        Invoke("CreateEnemy", 0.5f);
    }

    void CreateEnemy()
    {
        int index = Random.Range(0, enemiesNames.Length);

        GameObject obj = Pooling_CS.Instance.GetReusableObj(enemiesNames[index]);
        obj.transform.position = transform.position;
        obj.transform.localRotation = Quaternion.identity;
        obj.SetActive(true);

        // SetDifficult is sent before ResetObj, and objects without these methods are ignored.
        obj.SendMessage("SetDifficult", difficult, SendMessageOptions.DontRequireReceiver);
        obj.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);
    }

    public void SetDifficult(float difficultRec)
    {
        // A difficulty of 0 gives 5 seconds, and a difficulty of 10 gives 5 / 2 = 2.5 seconds.
        spawnTime = spawnTimeDef / (1+difficultRec * 0.1f);
       
        difficult = difficultRec;
    }

    private void OnDestroy()
    {
        // Cancels a pending CreateEnemy so that it does not run after this spawner is destroyed.
        if (IsInvoking("CreateEnemy"))
            CancelInvoke("CreateEnemy");
    }

    }
