/*
 * Records the object's world path and draws it as a thin red line. Each frame adds the frame time,
 * and once more than 0.1 s has passed it samples the position and copies the sample list to an
 * array. The line on the clone object is then updated from that array.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


public class dronliner : MonoBehaviour
{
    //移动的速度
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
        // The LineRenderer is taken from clone, not from this object; colours and width 0.05 are
        // fixed here.
        line = clone.GetComponent<LineRenderer>();
        line.startColor = Color.red;
        line.endColor = Color.red;
        line.startWidth = .05f;
        line.endWidth = .05f;
    }

    void Update()
    {
        // Sampling uses game time, so at 60 frames per second a point is added about every seventh
        // frame.
        time = time + Time.deltaTime;
        if (time>0.1){
            time = 0;
            pos.Add(transform.position);
            path = pos.ToArray();

        }
        // Nothing is drawn until the first sample exists, since path starts as an empty array.
        if(path.Length!=0){
            line.positionCount=path.Length;
            line.SetPositions(path);
        }
        
    }

    private float time = 0;
}
