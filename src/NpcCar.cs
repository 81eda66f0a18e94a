/*
 * Drives an NPC car along Curvy control points while its state is run. Each frame it steers toward
 * target, snaps to the ground and eases its tilt to the ground normal, and moves forward by
 * nowSpeed. It switches to the next control point when it is close enough, brakes for obstacles
 * ahead and spins its wheels. A hit from a rigidbody stops it for hitSleepTime seconds, and
 * leaving the trigger named "CarMainTrigger" destroys it.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

public class NpcCar : MonoBehaviour {

    public CurvySplineSegment target;
    public float rayDistance = 0.5f;
    public Transform ray;

    public LayerMask groundLayer;
    public LayerMask barrierLayer;

    public float speed = 5;
    public float hitSleepTime = 5;
    /// <summary>
    /// A value of zero or below keeps the fixed 100 per second wheel spin.
    /// </summary>
    public float wheelRadiu = -1;
    private float wheelRotationSpeed = 100 ;
    public float thresholdDistance = 6;  //开始转弯阈值距离

    public float rotationLerpSpeed = 5;
    public NpcCarState state;
    public float nowSpeed;
    private Vector3 carPoint;
    private Vector3 targetPoint;
    public Transform[] wheels;
	// Use this for initialization
	void Start () {
        nowSpeed = speed;

	}
	
	// Update is called once per frame
	void Update () {
	    if (state == NpcCarState.run) {
            Run();
        }

    }

    bool DetectBarrier() {
        if (Physics.Raycast(ray.position,ray.forward,rayDistance,barrierLayer)) {
            return true;
        }
        return false;
    }

    void Pause() {
        
    }

    /// <summary>
    /// The rigidbody is put to sleep each frame so physics does not move the car while its
    /// transform is set directly.
    /// </summary>
    void Run() {
        //转弯
        GetComponent<Rigidbody>().Sleep();
        // A factor of 2 × deltaTime turns about 3.3% of the remaining angle per frame at 60 fps.
        transform.forward = Vector3.Lerp(transform.forward,(target.transform.position-transform.position).normalized,2*Time.deltaTime);
        //获取车的上方向
        RaycastHit hitGround;
        // Casts down from 10 units above through 20 units, so ground up to 10 units below the car
        // is found.
        if (Physics.Raycast(transform.position + transform.up * 10f, -transform.up, out hitGround, 20f, groundLayer)) {
            // Builds the target rotation by aligning up to the ground normal and reapplying the
            // old yaw, then restores the current rotation and eases toward the target; the
            // position snaps at once while the tilt blends.
            float roatationY = transform.eulerAngles.y;
            Quaternion nowQuation= transform.rotation;
            transform.up = hitGround.normal;
            transform.position = hitGround.point;
            transform.Rotate(0f, roatationY, 0f);
            Quaternion targetQuation= transform.rotation;
            transform.rotation = nowQuation;
            transform.rotation = Quaternion.Lerp(transform.rotation, targetQuation, rotationLerpSpeed * Time.deltaTime);

        }
        //水平方向移动
        transform.Translate(0,0,nowSpeed*Time.deltaTime);
        // At a spline's last control point, the next segment comes from that point's
        // TrafficPointInfo, which must hold at least one entry.
        if (DetectReachTarget()) {
            if (target.IsLastControlPoint) {
                target = target.GetComponent<TrafficPointInfo>().GetNextTarget();
            }
            else {
                target = target.NextControlPoint;
            }
        }

        if (DetectBarrier()) {
            // Braking is 30 units/s² and recovery 3 units/s², so with speed 5 the car stops in
            // about 0.17 s and takes about 1.7 s to get back up.
            nowSpeed = Mathf.MoveTowards(nowSpeed, 0, 30 * Time.deltaTime);
        }
        else {
            nowSpeed = Mathf.MoveTowards(nowSpeed, speed, 3 * Time.deltaTime);
        }
        //车轮转动
        if (wheelRadiu > 0) {
            // Spin rate scales with current speed, so the wheels stop when the car stops.
            wheelRotationSpeed = nowSpeed / wheelRadiu;
        }
        for (int i = 0; i < wheels.Length; i++) {
            wheels[i].transform.Rotate(Time.deltaTime * wheelRotationSpeed, 0, 0);
        }
    }

    //测试距离
    bool DetectReachTarget() {
        
        // Heights are zeroed so only horizontal distance counts; a target 2 units away across and
        // 5 above is reached with threshold 6.
        carPoint = transform.position;
        targetPoint = target.transform.position;
        carPoint.y = 0;
        targetPoint.y = 0;
        if (Vector3.Distance(carPoint,targetPoint) <thresholdDistance) {
            return true;
        }

        return false;

    }
    
    void Hit() {
        
    }

    void OnCollisionEnter(Collision collision) {
        if (state == NpcCarState.run) {
            // Only bodies with a rigidbody stop the car; after the delay it returns to run and
            // nowSpeed climbs back from 0.
            if (collision.rigidbody != null) {
                nowSpeed = 0;
                state = NpcCarState.hit;
                Invoke("ChangeToRun",hitSleepTime);
            }
        }

    }


    void OnDrawGizmos() {
        if (ray!=null) {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(ray.position,ray.position+ray.forward*rayDistance);
        }
    }

    void ChangeToRun() {
        state = NpcCarState.run;
    }

    void OnTriggerExit(Collider other) {
        // The destroyed car then reads as null and is dropped from EasyTrafficSystem's list on its
        // next spawn attempt.
        if (other.gameObject.name == "CarMainTrigger") {
            Destroy(gameObject);
        }
    }

    public enum NpcCarState {
        run,
        hit,
        pause
    }





}
