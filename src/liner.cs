/*
 * Traces the object's world path as a wide red line. Update adds up frame time, and past 0.1 s it
 * appends the current position and rebuilds the path array. It then hands the path array to the
 * LineRenderer on the clone object each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


public class liner : MonoBehaviour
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
        // The renderer comes from clone; colour is red throughout and width is 0.8 at both ends.
        line = clone.GetComponent<LineRenderer>();
        line.startColor = Color.red;
        line.endColor = Color.red;
        line.startWidth = .8f;
        line.endWidth = .8f;
    }

    void Update()
    {
        // Reset to zero rather than reduced by 0.1, so the time over 0.1 is dropped at each
        // sample.
        time = time + Time.deltaTime;
        if (time>0.1){
            time = 0;
            pos.Add(transform.position);
            path = pos.ToArray();

        }
        // The line is skipped while no sample exists, because Awake leaves path empty.
        if(path.Length!=0){
            line.positionCount=path.Length;
            line.SetPositions(path);
        }
        
    }

    private float time = 0;
}
