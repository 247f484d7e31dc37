/*
 * ML-Agents car agent for reaching a fixed target with shaped rewards. Each episode stops the body
 * and places the car and Target1 at set local positions. Each decision ends the episode with +5
 * within 3 units of the target or -1 outside the arena. Otherwise it subtracts a heading term, the
 * distance and a time penalty, then drives. Collision flags from the physics callbacks replace the
 * reward with -5 while contact lasts.
 */
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Sensors;
using Unity.MLAgents.Actuators;

public class staticavoid : Agent
{
    private Rigidbody rBody1;
    protected bool obscollid = false;
    protected bool dyobs = false;
    public Transform Target1;
    public Transform Target2;
    // Start is called before the first frame update
    void Start()
    {
        rBody1 = GetComponent<Rigidbody>();
    }

    
    /// <summary>
    /// Both starts are fixed; the car begins about 22.4 units from the target (dx 10.24, dz 19.96),
    /// so early steps carry a distance penalty near 22.
    /// </summary>
    public override void OnEpisodeBegin()
    {
        
        rBody1.angularVelocity = Vector3.zero;
        rBody1.velocity = Vector3.zero;
        transform.localPosition = new Vector3(0,0.5f,-9.19f);
        Target1.localPosition = new Vector3(10.24f,0.5f,10.77f);
    }

    
    /// <summary>
    /// Sends 8 floats: target position, car position and car velocity on x and z.
    /// </summary>
    public override void CollectObservations(VectorSensor Sensors){

        Sensors.AddObservation(Target1.localPosition);
        Sensors.AddObservation(transform.localPosition);
        
        Sensors.AddObservation(rBody1.velocity.x);
        Sensors.AddObservation(rBody1.velocity.z);
        Debug.Log("传感器数据收集成功");

    }
    
    /// <summary>
    /// Rotates by turn degrees, then sets the velocity straight along the new forward, overriding
    /// physics momentum.
    /// </summary>
    public void DriveCar(float speed,float turn){
        rBody1.transform.Rotate(Vector3.up*turn);
        rBody1.velocity =  speed * rBody1.transform.forward;
    }

   
    public override void OnActionReceived(ActionBuffers actionBuffers)
    {
        float disToTarget = Vector3.Distance(transform.localPosition,Target1.localPosition);
        // The angle lies in 0–180 and is scaled to 0–5; facing directly away costs 5 per step.
        float v_angle = Vector3.Angle(Target1.localPosition-transform.localPosition,transform.forward)/360*10;
        if ( disToTarget < 3 ){
            
            AddReward(5.0f);
            EndEpisode();
            return;
        }
        // Beyond 12 on z or 12.2 on x, the reward is set to -1 and the episode ends before any
        // driving.
        if(Mathf.Abs(transform.localPosition.z) > 12.0f ||Mathf.Abs(transform.localPosition.x) > 12.2){
            SetReward(-1f);
            EndEpisode();
            return;
        }
        // SetReward throws away the reward gathered so far, so each contact step restarts at -5
        // and the terms below are added to it.
        if(obscollid){
            SetReward(-5);
        }
        if(dyobs){
            SetReward(-5);
        }
        // Per-step shaping: 5 units away and 36 degrees off costs 1 + 5 + 1/MaxStep.
        AddReward(-v_angle);
        AddReward(-disToTarget);
        AddReward(-1f/MaxStep);
        // Speed is action 0 times 10 and yaw is action 1 in degrees per decision.
        DriveCar(actionBuffers.ContinuousActions[0]*10,actionBuffers.ContinuousActions[1]);
        Debug.Log("已经传入动作");

    }

    /// <summary>
    /// Contact with obs or dyobs tagged objects raises the matching flag until OnCollisionExit
    /// lowers it.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
         if(collision.gameObject.CompareTag("obs")){
                obscollid = true;
            }
        if(collision.gameObject.CompareTag("dyobs")){
                dyobs = true;
            }
    }

    private void OnCollisionExit(Collision collision)
    {
            if(collision.gameObject.CompareTag("obs")){
                obscollid = false;
            }
            if(collision.gameObject.CompareTag("dyobs")){
                dyobs = false;
            }
    }
//Testing
    public override void Heuristic(in ActionBuffers actionsOut)
    {
        // Keyboard axes fill the same action slots the agent reads: Vertical for speed, Horizontal
        // for turn.
        var continuousActionsOut = actionsOut.ContinuousActions;
        continuousActionsOut[1] = Input.GetAxis("Horizontal");
        continuousActionsOut[0] = Input.GetAxis("Vertical");
    }



}
