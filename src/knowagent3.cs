/*
 * Guides the object through the point_list waypoints by setting its local position each frame, at
 * a constant rate and without forces. Start puts it at a fixed local start. Update heads to the
 * current waypoint, advances within 1 unit and stops after the final point.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class knowagent3 : MonoBehaviour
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
        // The hard-coded start decides where the first leg toward point_list[0] begins.
        transform.localPosition = new Vector3(-6.79f,0.5f,12.36f);
    }
     // Update is called once per frame
    void Update()
    {
        // Once index reaches Count, Update returns at once and the object stays still.
        if (index >= point_list.Count)
            return;
        //吧动作移动到下一个点去
        Vector3 point = point_list[index];
        print("point的位置"+point.ToString());
        // Frame-rate independent step: speed 5 at 0.02 s per frame gives 0.1 units.
        float temp_speed = speed * Time.deltaTime;
        //改变主体的位置，这个挺关键的，正是他将汽车的位置移动到刚刚抽取出来的坐标的位置
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, point, temp_speed);
        print("localposition"+transform.localPosition.ToString());
        print("index"+index.ToString());
        float disToTarget = Vector3.Distance(transform.localPosition,point);
        // Switching within 1 unit starts the next leg early, so corners are cut by up to a unit.
        if (disToTarget < 1 ){
            index +=1;
            print("距离"+disToTarget.ToString());
        }
    }
}
