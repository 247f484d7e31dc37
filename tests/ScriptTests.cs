/*
 * These tests drive the scene scripts by hand: they send Start, Awake and Update as messages and
 * call one frame at a time, then check positions, velocities and line settings. Fields such as
 * point_list and clone are set through dynamic, so one test body serves every script type given by
 * its InlineData rows. Objects left in the scene are removed after each test by the shared base
 * class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScriptTests : SceneTest
{
    [Theory]
    [InlineData(typeof(knowagent1), -1.9f, 8.3f)]
    [InlineData(typeof(knowagent2), -7.1f, 0.82f)]
    [InlineData(typeof(knowagent3), -6.79f, 12.36f)]
    [InlineData(typeof(knowagent4), -6.79f, 12.36f)]
    [InlineData(typeof(knowagent5), 12.75f, 10.15f)]
    [InlineData(typeof(WaypointMover), -1.9f, 8.3f)]
    [InlineData(typeof(WaypointRunnerOne), 0f, 0f)]
    public void WaypointCarFollowsItsRouteFromItsSpawn(Type type, float x, float z)
    {
        // Start must put the car at this spawn, which differs for each script type, with height
        // fixed at 0.5.
        Vector3 spawn = new Vector3(x, 0.5f, z);
        // The route runs 3 units along x and then 3 along z. For example, spawn (-1.9, 0.5, 8.3)
        // gives first (1.1, 0.5, 8.3) and last (1.1, 0.5, 11.3).
        Vector3 first = spawn + new Vector3(3, 0, 0), last = first + new Vector3(0, 0, 3);
        GameObject car = new GameObject("car"), parked = new GameObject("parked");
        ((dynamic)car.AddComponent(type)).point_list = new List<Vector3> { first, last };
        ((dynamic)parked.AddComponent(type)).point_list = new List<Vector3>();
        Send(car, "Start");
        Send(parked, "Start");
        Assert.Equal(spawn, car.transform.position);

        float nearestFirst = float.MaxValue;
        // At 0.1 per frame, the 6-unit route needs at least 60 frames, so 500 leave room to
        // finish.
        for (int frame = 0; frame < 500; frame++)
        {
            Vector3 before = car.transform.position;
            Send(car, "Update");
            Send(parked, "Update");
            // No step may exceed 0.1, with 1e-4 allowed for float error.
            Assert.True(Vector3.Distance(before, car.transform.position) <= 0.1f + 1e-4f);
            nearestFirst = Math.Min(nearestFirst, Vector3.Distance(car.transform.position, first));
        }
        // The car only has to pass within 1 unit of the first point, not hit it exactly.
        Assert.True(nearestFirst < 1);
        Vector3 stop = car.transform.position;
        Assert.True(Vector3.Distance(stop, last) < 1);
        // Once the car is at the end, a further Update must not move it.
        Send(car, "Update");
        Assert.Equal(stop, car.transform.position);
        Assert.Equal(spawn, parked.transform.position);
    }

    [Theory]
    [InlineData(typeof(liner), "red", "red", 0.8f)]
    [InlineData(typeof(dronliner), "red", "red", 0.05f)]
    [InlineData(typeof(WaypointRunnerTwo), "blue", "green", 0.1f)]
    public void TrailDrawsEverySampleOnTheClonesLine(Type type, string start, string end, float width)
    {
        LineRenderer line = new GameObject("clone").AddComponent<LineRenderer>();
        GameObject car = new GameObject("car");
        ((dynamic)car.AddComponent(type)).clone = line.gameObject;
        // Awake sets up the line's style, and a first Update still adds no points.
        Send(car, "Awake", "Update");
        // The colour names are read as static Color properties, so "red" yields Color.red.
        Assert.Equal(typeof(Color).GetProperty(start).GetValue(null), line.startColor);
        Assert.Equal(typeof(Color).GetProperty(end).GetValue(null), line.endColor);
        Assert.Equal(width, line.startWidth);
        Assert.Equal(width, line.endWidth);
        Assert.Equal(0, line.positionCount);

        // The car is at x = frame, so each sample tells the frame it was taken in.
        for (int frame = 1; frame <= 60; frame++)
        {
            car.transform.position = new Vector3(frame, 0, 0);
            Send(car, "Update");
        }
        // Sixty frames must give 10 to 12 samples, which means one every 5 or 6 frames.
        Assert.InRange(line.positionCount, 10, 12);
        Assert.InRange(line.GetPosition(0).x, 4, 6);
        for (int i = 1; i < line.positionCount; i++)
            Assert.InRange(line.GetPosition(i).x - line.GetPosition(i - 1).x, 5, 6);
    }

    [Fact]
    public void RedCarDrivesAlongItsNewFacing()
    {
        GameObject car = new GameObject("red");
        Rigidbody body = car.AddComponent<Rigidbody>();
        car.AddComponent<redrule>();
        Send(car, "Start");
        // Start must move the red car to this fixed spot.
        Assert.Equal(new Vector3(-4.73f, 0, 3.37f), car.transform.position);

        bool moved = false;
        for (int frame = 0; frame < 30; frame++)
        {
            Send(car, "Update");
            float speed = body.velocity.magnitude;
            Vector3 forward = car.transform.forward;
            // The velocity must lie along the car's facing, either ahead or back, within 1e-3.
            bool ahead = Vector3.Distance(body.velocity, speed * forward) < 1e-3f;
            Assert.True(ahead || Vector3.Distance(body.velocity, -speed * forward) < 1e-3f);
            moved |= speed > 0 && ahead;
        }
        // It drives forward at times, not only back.
        Assert.True(moved);
    }
}
