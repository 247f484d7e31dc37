/*
 * Drives a car randomly: Start caches its Rigidbody and sets a fixed local position. Each Update
 * draws a speed and a turn from [-1, 1], scales them by 10 and passes them to redcar. redcar
 * rotates the car and sets its velocity along its facing.
 */
using UnityEngine;
using System;

public class redrule : MonoBehaviour
{

	private Rigidbody redcarBody;
	/// <summary>
	/// turn is degrees of yaw. The velocity is replaced, not added, so speed can change between -10
	/// and 10 from one frame to the next, with negative values reversing.
	/// </summary>
	public void redcar(float speed,float turn){
        redcarBody.transform.Rotate(Vector3.up*turn);
        redcarBody.velocity =  speed * redcarBody.transform.forward;
	}

    void Start()
    {
		redcarBody = GetComponent<Rigidbody>();
		transform.localPosition = new Vector3(-4.73f, 0.0f, 3.37f);
    }

    // Update is called once per frame
    void Update()
    {
		
		//获取随机数值
		float velspeed = UnityEngine.Random.Range(-1.0f,1.0f);
		float rotspeed = UnityEngine.Random.Range(-1.0f,1.0f);
		// Values are drawn again every frame, so the motion is a jitter that depends on frame rate
		// rather than steady driving.
		redcar(velspeed*10, rotspeed*10);/*调用函数给红车传值*/
		Debug.Log("已经执行控制命令 ");
    }
}
