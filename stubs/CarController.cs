// Stand-in for the Standard Assets car (UnityStandardAssets.Vehicles.Car), which is not here: a
// plain car that drives its transform, written from the calls in src/Utils.cs.
using System;
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        // Degrees per second at full lock, and units per second at full throttle.
        private const float turnSpeed = 90f;
        private const float topSpeed = 10f;

        public void Move(float steering, float accel, float footbrake, float handbrake)
        {
            steering = Math.Clamp(steering, -1f, 1f);
            float throttle = Math.Clamp(accel, 0f, 1f) - Math.Clamp(footbrake, 0f, 1f) / 2 - Math.Clamp(handbrake, 0f, 1f);
            transform.Rotate(Vector3.up * (steering * turnSpeed * Time.deltaTime));
            transform.position = transform.position + transform.forward * (Math.Max(throttle, 0f) * topSpeed * Time.deltaTime);
        }
    }
}
