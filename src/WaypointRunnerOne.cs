/*
 * Drives the object through the waypoints in point_list by setting its local position each frame,
 * without physics. Start puts it at the local origin, raised 0.5. Update moves it at speed units
 * per second toward the current waypoint and moves on to the next one within 1 unit. Movement ends
 * after the last waypoint.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;


public class WaypointRunnerOne : MonoBehaviour
{
    //施加的力
    public float forceMultiplier = 10.0f;
    public List<Vector3> point_list;//坐标点在unity中记录为空物体，输入给当前脚本

    private Rigidbody robs;
    public float speed = 5;
	private float z;
	private float x;
    private int index;
    private Transform trans;
    void Start()
    {
        robs = GetComponent<Rigidbody>();
        transform.localPosition = new Vector3(0,0.5f,0);
    }
     // Update is called once per frame
    void Update()
    {
        // index only grows, so once it reaches Count the object is frozen for good.
        if (index >= point_list.Count)
            return;
        //吧动作移动到下一个点去
        Vector3 point = point_list[index];
        print("point的位置"+point.ToString());
        // At speed 5 and 60 frames per second this is about 0.083 units per frame. MoveTowards
        // never overshoots the point.
        float temp_speed = speed * Time.deltaTime;
        //改变主体的位置，这个挺关键的，正是他将汽车的位置移动到刚刚抽取出来的坐标的位置
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, point, temp_speed);
        print("localposition"+transform.localPosition.ToString());
        print("index"+index.ToString());
        float disToTarget = Vector3.Distance(transform.localPosition,point);
        // The 1-unit radius means each waypoint is counted as passed slightly early, and the next
        // frame already heads to the following point.
        if (disToTarget < 1 ){
            index +=1;
            print("距离"+disToTarget.ToString());
        }
    }

}
