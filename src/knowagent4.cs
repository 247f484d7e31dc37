/*
 * Moves the object along point_list at 1.5 units per second, writing its local position every
 * frame instead of using physics. Start sets a fixed local start. Update steps toward the current
 * waypoint, advances within 1 unit and stops after the last one.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class knowagent4 : MonoBehaviour
{
    //施加的力
    public float forceMultiplier = 10.0f;
    public List<Vector3> point_list;//坐标点在unity中记录为空物体，输入给当前脚本

    private Rigidbody robs;
    public float speed = 1.5f;
	private float z;
	private float x;
    private int index;
    private Transform trans;
    void Start()
    {
        robs = GetComponent<Rigidbody>();
        // The fixed start is the origin of the first leg toward point_list[0].
        transform.localPosition = new Vector3(-6.79f,0.5f,12.36f);
    }
     // Update is called once per frame
    void Update()
    {
        // With every waypoint passed, index equals Count and no further movement happens.
        if (index >= point_list.Count)
            return;
        //吧动作移动到下一个点去
        Vector3 point = point_list[index];
        print("point的位置"+point.ToString());
        // With speed 1.5 and a 0.02 s frame, each step is 0.03 units, so a 3-unit leg takes about
        // 2 seconds.
        float temp_speed = speed * Time.deltaTime;
        //改变主体的位置，这个挺关键的，正是他将汽车的位置移动到刚刚抽取出来的坐标的位置
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, point, temp_speed);
        print("localposition"+transform.localPosition.ToString());
        print("index"+index.ToString());
        float disToTarget = Vector3.Distance(transform.localPosition,point);
        // A waypoint counts as reached within 1 unit, so the path switches to the next point
        // before touching it.
        if (disToTarget < 1 ){
            index +=1;
            print("距离"+disToTarget.ToString());
        }
    }
}
