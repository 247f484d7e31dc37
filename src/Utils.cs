/*
 * Renders a camera into a readable texture and gives simple steering helpers for a Standard Assets
 * CarController. RTImage points the camera at a temporary render texture and renders once. It then
 * copies the pixels into a Texture2D and gives the camera and the active render target back.
 * Move2Position chooses between turning through Turn2Position and driving straight, based on the
 * heading error and the distance to the goal.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
public class Utils : MonoBehaviour
{
	/// <summary>
	/// The returned texture belongs to the caller. The temporary render texture is destroyed before
	/// returning. mWidth and mHeight set both the capture size and the rectangle that is read back.
	/// </summary>
	public static Texture2D RTImage(Camera mCamera,int mWidth,int mHeight){
        Rect mRect = new Rect(0,0,mWidth,mHeight);
        RenderTexture mRender = new RenderTexture(mWidth,mHeight,24);
        Texture2D mTexture2d = new Texture2D(mWidth,mHeight, TextureFormat.RGBA32,false);
        // 将目标摄像机的targetTexture设置为新创的renderTexture
        mCamera.targetTexture = mRender;
        // 开始渲染
        mCamera.Render();
        // 将RenderTexture设置为当前活动的，解码绑定后glReadPixel可以读取当前RenderTexture
        RenderTexture.active = mRender;
        mTexture2d.ReadPixels(mRect, 0, 0);
        // Clearing targetTexture and RenderTexture.active after the read makes the camera draw to
        // its normal output again, not into the texture about to be destroyed.
        mCamera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(mRender);
        mRender = null;
        //如果不进行应用，getpixel的结果不变
        mTexture2d.Apply();
        return mTexture2d;
	}

    /// <summary>
    /// The threshold is inclusive: points exactly distance apart count as overlapping.
    /// </summary>
    public static bool isOverlap(Vector3 current, Vector3 other, float distance){

        if(Vector3.Distance(current, other) > distance)
            return false;
        return true;
    }
    // 控制小车使用方位角移动
    public static void Move2Position(CarController car, Vector3 position){
        float speed = 1.0f;
        // -(carPos - position) equals position - carPos, the direction to the goal. The signed
        // angle about world up is positive when the goal lies to the car's right, e.g. +90 for a
        // goal straight to the right.
        float angle = Vector3.SignedAngle(car.transform.forward, -(car.transform.position-position), Vector3.up);
        float length = Vector3.Distance(car.transform.position, position);
        // Turning happens only when both conditions hold. A goal 30 degrees off but 3 units away
        // is driven at straight, and so is a goal 2 degrees off at 20 units.
        if(Mathf.Abs(angle)>5.0f && length>4.0f) // 区分角度和距离
        {
            Turn2Position(car, angle);
            return;
        }
        car.Move(0f, speed, speed/2, 0.0f); 
    }

    public static void Turn2Position(CarController car, float angle){
       float speed = 1.0f;
       // Steering input is the heading error divided by 45, so 45 degrees gives 1, 22.5 gives 0.5,
       // and a left error gives a negative value. Throttle is 1 and the third argument is half of
       // it.
       car.Move(angle/45.0f, speed, speed/2, 0.0f); 
    }
}
