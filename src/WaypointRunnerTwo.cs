/*
 * Draws the object's travelled path as a blue-to-green line. Update adds elapsed time, and after
 * more than 0.1 s it appends the current world position. It then copies the whole list into path
 * and pushes that to the LineRenderer on the clone object every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class WaypointRunnerTwo : MonoBehaviour
{
    public float speed = 5.0f;
    //跳跃的速度
    public float jumpSpeed = 10.0f;
    //掉落的重力
    public float landingHeight = 15.0f;
    //种玩家输入的位移数值
    private Vector3 movePos = Vector3.zero;
    public GameObject clone;
    List<Vector3> pos = new List<Vector3>();
    private LineRenderer line;
    Vector3[] path;
    void Awake()
    {
        path = pos.ToArray();
        // clone must carry a LineRenderer; the colours and widths are set once here.
        line = clone.GetComponent<LineRenderer>();
        line.startColor = Color.blue;
        line.endColor = Color.green;
        line.startWidth = .1f;
        line.endWidth = .1f;
    }
   
    void Update()
    {
        // time is reset to zero rather than reduced by 0.1, so the leftover above 0.1 is lost and
        // samples come a little less than ten per second.
        time = time + Time.deltaTime;
        if (time>0.1){
            time = 0;
            pos.Add(transform.position);
            path = pos.ToArray();

        }
        // path starts empty from Awake, so no line is drawn before the first sample.
        if(path.Length!=0){
            line.positionCount=path.Length;
            line.SetPositions(path);
        }
        
    }

    private float time = 0;
}
