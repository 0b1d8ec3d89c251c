// Replaces the AI car controller asset: the car drives its waypoints in order at a set speed,
// and from the last back to the first.
using UnityEngine;
using System.Collections.Generic;

public class SmartAICar2_3 : MonoBehaviour
{
    public List<Transform> waypoints = new List<Transform>();
    public float speed = 10f;
    private int currentWaypoint;

    void FixedUpdate()
    {
        if (waypoints.Count == 0) return;
        Vector3 toWaypoint = waypoints[currentWaypoint].position - transform.position;
        float distance = speed * Time.deltaTime;
        if (toWaypoint.magnitude <= distance)
        {
            transform.position = waypoints[currentWaypoint].position;
            currentWaypoint = (currentWaypoint + 1) % waypoints.Count;
            return;
        }
        transform.rotation = Quaternion.LookRotation(toWaypoint);
        transform.position += toWaypoint.normalized * distance;
    }
}
