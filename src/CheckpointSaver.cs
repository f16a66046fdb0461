/*
 * Keeps the checkpoints reached, starting with startCheckpoint. A checkpoint at an already stored
 * position is ignored, and the respawn point is always the entry added last.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheckpointSaver : MonoBehaviour 
{
    List<GameObject> checkpointList;

    int lastCheckpoint;

    public GameObject startCheckpoint;

    void Awake()
    {
        checkpointList = new List<GameObject>();
        checkpointList.Add(startCheckpoint);
        lastCheckpoint = 0;
    }

    public void CheckpointTriggered(GameObject checkpoint) 
    {
       for(int k = 0;k < checkpointList.Count; k++)
        if(checkpoint.transform.position == checkpointList[k].transform.position)
            return;

       checkpointList.Add(checkpoint);

       Debug.Log("ADDED CHECKPOINT");
	}

    public Vector3 GetLastCheckpointPosition() 
    {
        // Awake seeds the list with startCheckpoint, so after Awake there is always an entry to
        // read.
        return checkpointList[checkpointList.Count - 1].transform.position;
    }
}
