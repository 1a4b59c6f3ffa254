/*
 * Every 5 seconds lowers spawnIntervalMin and spawnIntervalMax of each aiParents entry by 0.35,
 * stopping for good after 13 steps.
 */
using UnityEngine;

public class DifficultyManager : MonoBehaviour
{
    public AI2[] aiParents;

    public float timer;
    bool ended;
    int decreaseCount;
    private void Update()
    {
        if (ended)
        {
            return;
        }

        timer += Time.deltaTime;

        if (timer >= 5f)
        {
            // Only the first entry is checked; once its minimum is 0.5 or less, timer keeps
            // growing and is never reset.
            if (aiParents[0].spawnIntervalMin > 0.5f)
            {
                for (int i = 0; i <= aiParents.Length - 1; i++)
                {
                    aiParents[i].spawnIntervalMin = aiParents[i].spawnIntervalMin - 0.35f;
                    aiParents[i].spawnIntervalMax = aiParents[i].spawnIntervalMax - 0.35f;
                }
                decreaseCount++;
                timer = 0f;

                if(decreaseCount >= 13)
                {
                    ended = true;
                }
            }

        }
    }
}
