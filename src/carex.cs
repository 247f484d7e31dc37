/*
 * ML-Agents car agent trained to reach a fixed target inside a square arena. Each episode stops
 * the body and places the car and Target1 at fixed local positions. It observes 8 floats: the
 * target position, its own position and its planar velocity. Two continuous actions set forward
 * speed and yaw. The episode ends with +5 near the target or -1 outside the arena. Contact flags
 * from the collision callbacks set the reward to -5, and each step costs a small time penalty.
 */
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Sensors;
using Unity.MLAgents.Actuators;

public class carex : Agent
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
    /// Velocities are zeroed before moving the car, so no motion carries over from the previous
    /// episode.
    /// </summary>
    public override void OnEpisodeBegin()
    {
        
        rBody1.angularVelocity = Vector3.zero;
        rBody1.velocity = Vector3.zero;
        transform.localPosition = new Vector3(0,0.5f,-9.19f);
        Target1.localPosition = new Vector3(11.7f,0.5f,12.6f);
    }

    
    /// <summary>
    /// 3 + 3 + 1 + 1 gives 8 observations. The y velocity is left out, so only ground-plane motion
    /// is seen.
    /// </summary>
    public override void CollectObservations(VectorSensor Sensors){

        Sensors.AddObservation(Target1.localPosition);
        Sensors.AddObservation(transform.localPosition);
        
        Sensors.AddObservation(rBody1.velocity.x);
        Sensors.AddObservation(rBody1.velocity.z);
        Debug.Log("传感器数据收集成功");

    }
    
    /// <summary>
    /// Rotates by turn degrees about world up and then sets the velocity straight along the new
    /// forward. This replaces any momentum, so the car has no sliding or coasting.
    /// </summary>
    public void DriveCar(float speed,float turn){
        rBody1.transform.Rotate(Vector3.up*turn);
        rBody1.velocity =  speed * rBody1.transform.forward;
    }

   
    public override void OnActionReceived(ActionBuffers actionBuffers)
    {
       
        // Reaching the target adds 5 and ends the episode.
        if ( Vector3.Distance(transform.localPosition,Target1.localPosition) < 1.5f ){
            
            AddReward(5.0f);
            EndEpisode();
            return;
        }
        // Leaving the 14-unit half-width square ends the episode. SetReward replaces this step's
        // reward with -1 instead of adding to it.
        if(Mathf.Abs(transform.localPosition.z) > 14.0f ||Mathf.Abs(transform.localPosition.x) > 14.0f){
            SetReward(-1f);
            EndEpisode();
            return;
        }
        // SetReward overwrites rather than adds, so a contact step gets -5, or -5 once if both
        // flags are set, and the time penalty below is then added.
        if(obscollid){
            SetReward(-5);
        }
        if(dyobs){
            SetReward(-5);
        }
        // The time penalty sums to -1 over a full episode, e.g. MaxStep 1000 gives -0.001 per
        // step.
        AddReward(-1f/MaxStep);
        // Action 0 in [-1, 1] becomes a speed of up to 10 units per second, negative meaning
        // reverse. Action 1 is used unscaled as degrees of yaw per decision.
        DriveCar(actionBuffers.ContinuousActions[0]*10,actionBuffers.ContinuousActions[1]);
        Debug.Log("已经传入动作");

    }

    /// <summary>
    /// Enter sets and exit clears each flag, so a flag reflects contact with objects of that tag;
    /// leaving one of two touching "obs" objects clears it even while the other still touches.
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
        // The keyboard fills the same slots the action handler reads: Vertical to speed slot 0 and
        // Horizontal to turn slot 1.
        var continuousActionsOut = actionsOut.ContinuousActions;
        continuousActionsOut[1] = Input.GetAxis("Horizontal");
        continuousActionsOut[0] = Input.GetAxis("Vertical");
    }



}
