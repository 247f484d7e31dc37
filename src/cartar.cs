/*
 * ML-Agents car agent that learns to reach a fixed target in a square arena. OnEpisodeBegin stops
 * the body and places the car and Target1 at set local positions. CollectObservations reports the
 * target position, the car's position and its x/z velocity. OnActionReceived scores the step, ends
 * the episode within 1 unit of the target or beyond 13 units on x or z, and then drives through
 * DriveCar. The collision callbacks keep two contact flags that the reward step reads.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Unity.MLAgents;
using Unity.MLAgents.Sensors;
using Unity.MLAgents.Actuators;

public class cartar : Agent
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
    /// Zeroing both velocities keeps spin and speed from the last episode from carrying into the
    /// new start.
    /// </summary>
    public override void OnEpisodeBegin()
    {
        rBody1.angularVelocity = Vector3.zero;
        rBody1.velocity = Vector3.zero;
        transform.localPosition = new Vector3(0,0,-11.76f);
        Target1.localPosition = new Vector3(-1.35f,0.5f,9.77f);
    }
    /// <summary>
    /// The eight values here must line up with the observation size the behaviour is set up for.
    /// </summary>
    public override void CollectObservations(VectorSensor Sensors){

        Sensors.AddObservation(Target1.localPosition);
        Sensors.AddObservation(transform.localPosition);
        Sensors.AddObservation(rBody1.velocity.x);
        Sensors.AddObservation(rBody1.velocity.z);
    }
    
    /// <summary>
    /// turn is applied as degrees about world up. The velocity is then set, not added, so the car
    /// moves exactly at speed along its new facing.
    /// </summary>
    public void DriveCar(float speed,float turn){
        rBody1.transform.Rotate(Vector3.up*turn);
        rBody1.velocity =  speed * rBody1.transform.forward;
    }

   
    public override void OnActionReceived(ActionBuffers actionBuffers)
    {
        
        // The distance is computed in local space, so the car and Target1 are compared in their
        // parents' coordinates.
        float disToTarget = Vector3.Distance(transform.localPosition,Target1.localPosition);
        Debug.Log("距离目标值"+disToTarget.ToString());
        // Within 1 unit the episode succeeds: +5 is added and the method returns before any
        // driving.
        if ( disToTarget < 1 ){
            
            AddReward(5.0f);
            EndEpisode();
            return;
        }
        // Outside the 13-unit square the reward for the episode so far is replaced by -1 and the
        // episode ends.
        if(Mathf.Abs(transform.localPosition.z) > 13.0f ||Mathf.Abs(transform.localPosition.x) > 13.0f){
            SetReward(-1f);
            EndEpisode();
            return;
        }
        // SetReward discards any reward gathered this episode, so touching an obstacle resets it
        // to -5 each step contact lasts.
        if(obscollid){
            SetReward(-5);
        }
        if(dyobs){
            SetReward(-5);
        }
        // Spreads a total penalty of -1 over MaxStep steps to favour shorter paths.
        AddReward(-1f/MaxStep);
        // Speed is action 0 times 10; turn is action 1 in degrees per decision.
        DriveCar(actionBuffers.ContinuousActions[0]*10,actionBuffers.ContinuousActions[1]);
        Debug.Log("已经传入动作");

    }

    /// <summary>
    /// Only objects tagged obs or dyobs affect the flags; other collisions are ignored.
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
        var continuousActionsOut = actionsOut.ContinuousActions;
        continuousActionsOut[1] = Input.GetAxis("Horizontal");
        // This logs slot 0 before the Vertical axis is written into it, so the value shown comes
        // from before this call's assignment.
        Debug.Log("continuousActionsOut[0]"+continuousActionsOut[0].ToString());
        continuousActionsOut[0] = Input.GetAxis("Vertical");
    }
}
