/*
 * These tests check the Utils helpers: the overlap test with its boundary, Move2Position steering
 * a CarController one call at a time, and RTImage copying what a camera renders into a Texture2D.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class UtilsTests : SceneTest
{
    [Fact]
    public void OverlapIncludesTheBoundary()
    {
        Assert.True(Utils.isOverlap(Vector3.zero, new Vector3(2, 0, 0), 3));
        Assert.True(Utils.isOverlap(Vector3.zero, new Vector3(0, 0, 3), 3));
        // This point is sqrt(9.01), about 3.0017, from the origin, which is just past the radius
        // of 3.
        Assert.False(Utils.isOverlap(Vector3.zero, new Vector3(3, 0, 0.1f), 3));
    }

    [Fact]
    public void CarTurnsToAPointOffToItsSide()
    {
        CarController car = new GameObject("car").AddComponent<CarController>();
        Vector3 point = new Vector3(20, 0, 0);
        float nearest = float.MaxValue;
        for (int frame = 0; frame < 1000; frame++)
        {
            Utils.Move2Position(car, point);
            nearest = Math.Min(nearest, Vector3.Distance(car.transform.position, point));
        }
        // The car may circle or overshoot, so the test only needs it to come within 4 units at
        // some call.
        Assert.True(nearest < 4);
    }

    [Fact]
    public void CarDrivesStraightToAPointAhead()
    {
        CarController car = new GameObject("car").AddComponent<CarController>();
        for (int frame = 0; frame < 120; frame++)
            Utils.Move2Position(car, new Vector3(0, 0, 20));
        // For a point dead ahead, the car must not turn or drift sideways.
        Assert.Equal(Vector3.zero, car.transform.eulerAngles);
        Assert.Equal(0, car.transform.position.x);
        Assert.InRange(car.transform.position.z, 16, 20);
    }

    [Fact]
    public void SnapshotCopiesTheCamerasPixelsAndClearsTheTargets()
    {
        Camera camera = new GameObject("camera").AddComponent<Camera>();
        camera.backgroundColor = Color.blue;
        Texture2D image = Utils.RTImage(camera, 64, 48);
        Assert.Equal(64, image.width);
        Assert.Equal(48, image.height);
        Assert.Equal(Color.blue, image.GetPixel(0, 0));
        Assert.Equal(Color.blue, image.GetPixel(63, 47));
        // RTImage must leave both render targets unset afterwards.
        Assert.Null(camera.targetTexture);
        Assert.Null(RenderTexture.active);
    }
}
