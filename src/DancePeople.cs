/*
 * Animates a bystander that dances in place until WalkToTarget is called. After that it walks
 * along a chain of transforms and deactivates itself once it passes the last one. Start gives it a
 * random yaw and begins the dance at a random point in the clip, so a crowd does not move in step.
 */
using System;
using UnityEngine;

public class DancePeople : MonoBehaviour
{
    public string[] danceArray;

    public Transform[] walkPoints;

    public int nowPoint;

    public bool walkToTarget;

    private void Start()
    {
        transform.eulerAngles = new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f);
        PlayDance();
    }

    private void PlayDance()
    {
        GetComponent<Animator>().Play("dance", -1, UnityEngine.Random.Range(0f, 0.9f));
    }

    public void WalkToTarget(Transform[] points)
    {
        walkPoints = points;
        walkToTarget = true;
        GetComponent<Animator>().CrossFade("IdleWalk", 0.1f);

        // If the person is already on the positive local x side of the final point, the walk
        // starts from the second-last point. Otherwise the person is moved to the first point's x
        // and z and dropped onto the surface below by a raycast.
        if (walkPoints[walkPoints.Length - 1].InverseTransformPoint(transform.position).x > 0f) {
            nowPoint = walkPoints.Length - 2;
            return;
        }
        transform.position = new Vector3(walkPoints[0].position.x, transform.position.y, walkPoints[0].position.z);

        RaycastHit raycastHit;
        if (Physics.Raycast(transform.position, -transform.up, out raycastHit)){
            transform.position = raycastHit.point;
        }
    }

    private void SetSpeed()
    {
        GetComponent<Animator>().speed = 1f;
    }

    private void Update()
    {
        if (!this.walkToTarget){
            return;
        }

        // The target heading comes from pointing forward at the waypoint and keeping only its yaw.
        // The old rotation is then restored and turned towards that heading by at most 300 degrees
        // per second.
        Quaternion oldRotation = transform.rotation;
        transform.forward = walkPoints[nowPoint].position - transform.position;
        Vector3 euler = new Vector3(0f, transform.eulerAngles.y, 0f);
        transform.rotation = oldRotation;
        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(euler), 300f * Time.deltaTime);
        transform.Translate(0f, 0f, 1f * Time.deltaTime);

        if (nowPoint == walkPoints.Length - 1){
            // On the last leg the person also rises 0.5 units per second while the uphill
            // animation plays.
            transform.Translate(0f, 0.5f * Time.deltaTime, 0f);
        }

        // Arrival is checked on the horizontal plane within 0.3 units, so a difference in height
        // never blocks it.
        if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(walkPoints[nowPoint].position.x, walkPoints[nowPoint].position.z)) < 0.3f){
            nowPoint++;

            if (nowPoint == walkPoints.Length - 1){
                GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
            }

            if (nowPoint == walkPoints.Length){
                walkToTarget = false;
                gameObject.SetActive(false);
            }
        }
    }
}
