/*
 * ML-Agents car agent with random start and goal positions and shaped rewards. Each episode stops
 * the body and places the car uniformly in x and z within ±11. It places Target1 within ±13, at
 * height 0.5. Every decision subtracts a heading penalty, the distance to the goal and a time
 * penalty. Reaching within 3 units gives +5, leaving the arena gives -1, and both end the episode.
 * Collision flags from the physics callbacks set the reward to -5.
 */
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Sensors;
using Unity.MLAgents.Actuators;

public class dyavoid : Agent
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

    
    public override void OnEpisodeBegin()
    {
        
        rBody1.angularVelocity = Vector3.zero;
        rBody1.velocity = Vector3.zero;
        // The two ranges are drawn independently, so the car can start within 3 units of the
        // target and finish on its first decision.
        transform.localPosition = new Vector3(Random.Range(-11.0f,11.0f),0,Random.Range(-11.0f,11.0f));
        Target1.localPosition = new Vector3(Random.Range(-13.0f, 13.0f), 0.5f, Random.Range(-13.0f, 13.0f));
    }

   
    /// <summary>
    /// The observation vector holds 8 floats: target xyz, car xyz, then velocity x and z.
    /// </summary>
    public override void CollectObservations(VectorSensor Sensors){

        Sensors.AddObservation(Target1.localPosition);
        Sensors.AddObservation(transform.localPosition);
        
        Sensors.AddObservation(rBody1.velocity.x);
        Sensors.AddObservation(rBody1.velocity.z);
        Debug.Log("传感器数据收集成功");

    }
    
    /// <summary>
    /// Sets the velocity directly after rotating, so motion follows the new heading at once, with
    /// no physics acceleration.
    /// </summary>
    public void DriveCar(float speed,float turn){
        rBody1.transform.Rotate(Vector3.up*turn);
        rBody1.velocity =  speed * rBody1.transform.forward;
    }

   
    public override void OnActionReceived(ActionBuffers actionBuffers)
    {
       
        float disToTarget = Vector3.Distance(transform.localPosition,Target1.localPosition);
        // The angle is 0–180 degrees; dividing by 360 and multiplying by 10 maps it to 0–5, e.g.
        // 90 degrees off gives 2.5.
        float v_angle = Vector3.Angle(Target1.localPosition-transform.localPosition,transform.forward)/360*10;
        // Reaching within 3 units adds 5 and ends the episode.
        if ( disToTarget < 3 ){
            
            AddReward(5.0f);
            EndEpisode();
            return;
        }
        // The x bound is 12.2 while z is 12.0, and crossing either ends the episode with the
        // reward set to -1.
        if(Mathf.Abs(transform.localPosition.z) > 12.0f ||Mathf.Abs(transform.localPosition.x) > 12.2){
            SetReward(-1f);
            EndEpisode();
            return;
        }
        // SetReward replaces the reward so far, so while in contact the step starts from -5 and
        // the shaping terms below are added to it.
        if(obscollid){
            SetReward(-5);
        }
        if(dyobs){
            SetReward(-5);
        }
        // Shaping per step: 10 units away and 90 degrees off costs 2.5 + 10 + 1/MaxStep, so being
        // close and facing the goal is favoured heavily.
        AddReward(-v_angle);
        AddReward(-disToTarget);
        AddReward(-1f/MaxStep);
        // Action 0 scaled by 10 is speed; action 1 is yaw in degrees per decision.
        DriveCar(actionBuffers.ContinuousActions[0]*10,actionBuffers.ContinuousActions[1]);
        Debug.Log("已经传入动作");

    }

    /// <summary>
    /// Each flag is raised here on contact with a matching tag and lowered in OnCollisionExit.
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
        // Manual driving: Vertical fills the speed slot and Horizontal the turn slot.
        var continuousActionsOut = actionsOut.ContinuousActions;
        continuousActionsOut[1] = Input.GetAxis("Horizontal");
        continuousActionsOut[0] = Input.GetAxis("Vertical");
    }



}
