/*
 * Tracks the obstacles on one road piece: AddObstacles parents, places and records each one, and
 * Release destroys them all.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadSegment : MonoBehaviour
{
    public List<GameObject> obstacles;

    public void Init()
    {
        obstacles = new List<GameObject>();        
    }

    public void AddObstacles(GameObject Obst, Vector2 pos,int line)
    {
        Obst.transform.parent = transform;
        Obst.transform.localPosition = pos;
        obstacles.Add(Obst);
        // Sort value is the lane index plus 3.
        Obst.GetComponent<Obstacle>().numSort = line+3;
    }
   
    public void Release()
    {
        for(int i = 0; i< obstacles.Count; i++)
        {
            Destroy(obstacles[i]);
        }
        obstacles.Clear();

    }
}
