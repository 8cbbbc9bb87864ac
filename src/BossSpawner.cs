/*
 * Each frame, spawns a boss at a random point inside one of the spawn areas, dropped onto the
 * ground by a downward raycast. A raised boss-alert flag on the game manager spawns one boss and
 * is then cleared. Otherwise a defence-mode flag spawns a random boss from the array for the
 * current stage level. Because the check field is set after that spawn, this happens at most once
 * in the component's lifetime.
 */
using UnityEngine;

public class BossSpawner : MonoBehaviour
{
    public GameObject[] boss1;
    public GameObject[] boss2;
    public GameObject[] boss3;
    public GameObject[] boss4;
    public GameObject[] boss5;
    public Transform[] spawnPositions;
    /// <summary>
    /// Set after the first defence-mode spawn; once true, later defence-mode requests are cleared
    /// without spawning.
    /// </summary>
    public bool check;

    void Update()
    {
        if (GameManager.Instance.bossAlertFlag == true)
        {
            // The integer overload of Random.Range excludes its maximum, so any spawn point may be
            // chosen.
            int index = Random.Range(0, spawnPositions.Length);

            // The offset is a whole number taken from half the spawn point's scale, truncated: a
            // scale x of 5 halves to 2.5 and truncates to 2, so x offsets run from -2 to 1.
            Vector3 spawnPosition = DetectGround(spawnPositions[index].position + new Vector3(Random.Range(-(int)(spawnPositions[index].localScale.x / 2.0f), (int)(spawnPositions[index].localScale.x / 2.0f)), 0, Random.Range((int)(-spawnPositions[index].localScale.z / 2.0f), (int)(spawnPositions[index].localScale.z / 2.0f))));

            // Stage level 3 takes a fixed entry of boss1, and other levels index boss1 by the
            // level itself, so boss1 needs at least stageLevel + 1 entries.
            if (GameManager.Instance.stageLevel == 3)
            {
                int bossIndex = 2;
                Instantiate(boss1[bossIndex], spawnPosition, Quaternion.identity);
            }
            else
            {
                Instantiate(boss1[GameManager.Instance.stageLevel], spawnPosition, Quaternion.identity);
            }
            // Because of the else-if, an alert in the same frame is handled before a pending
            // defence request.
            GameManager.Instance.bossAlertFlag = false;


        }
        else if (GameManager.Instance.defenceModeBossOn == true)
        {
            // The request is consumed before check is tested, so requests after the first spawn
            // are discarded, not queued.
            GameManager.Instance.defenceModeBossOn = false;
            if (check == false)
            {
                int index = Random.Range(0, spawnPositions.Length);
                Vector3 spawnPosition = DetectGround(spawnPositions[index].position + new Vector3(Random.Range(-(int)(spawnPositions[index].localScale.x / 2.0f), (int)(spawnPositions[index].localScale.x / 2.0f)), 0, Random.Range((int)(-spawnPositions[index].localScale.z / 2.0f), (int)(spawnPositions[index].localScale.z / 2.0f))));

                // Each level from 0 to 4 picks uniformly from its own array; any other level
                // spawns nothing but still sets check.
                switch (GameManager.Instance.stageLevel)
                {
                    case 0:
                        {
                            int bossIndex = Random.Range(0, boss1.Length);

                            Instantiate(boss1[bossIndex], spawnPosition, Quaternion.identity);
                        }
                        break;

                    case 1:
                        {
                            int bossIndex = Random.Range(0, boss2.Length);

                            Instantiate(boss2[bossIndex], spawnPosition, Quaternion.identity);
                        }
                        break;

                    case 2:
                        {
                            int bossIndex = Random.Range(0, boss3.Length);
                           
                            Instantiate(boss3[bossIndex], spawnPosition, Quaternion.identity);
                        }
                        break;

                    case 3:
                        {
                            int bossIndex = Random.Range(0, boss4.Length);

                            Instantiate(boss4[bossIndex], spawnPosition, Quaternion.identity);
                        }
                        break;

                    case 4:
                        {
                            int bossIndex = Random.Range(0, boss5.Length);
                           
                            Instantiate(boss5[bossIndex], spawnPosition, Quaternion.identity);
                        }
                        break;
                }
                check = true;
            }
        }
    }

    void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Casts straight down for up to 1000 units and returns the hit point; if nothing is hit, the
    /// position comes back unchanged.
    /// </summary>
    Vector3 DetectGround(Vector3 position)
    {
        RaycastHit hit;
        if (Physics.Raycast(position, -Vector3.up, out hit, 1000.0f))
        {
            return hit.point;
        }
        return position;
    }
}
