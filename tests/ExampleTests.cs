/*
 * Runs the example host with carex for 300 frames, at full throttle and with no steering, with the
 * console captured. It then checks what the run left in the scene: a finished episode, the agent
 * still at x = 0, trails of over 40 points, the Standard Assets car within 25 units of carex's
 * target, and the blue snapshot pixel.
 */
using System;
using System.IO;
using UnityEngine;
using Unity.MLAgents;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class ExampleTests : SceneTest
{
    [Fact]
    public void ExampleRunsTheWholeScene()
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Assert.Equal(0, Program.Main(new[] { "carex", "300", "1", "0" }));
        }
        finally
        {
            Console.SetOut(console);
        }
        Agent agent = UnityEngine.Object.FindObjectsOfType<carex>()[0];
        Assert.True(agent.CompletedEpisodes >= 1);
        Assert.Equal(0, agent.transform.position.x);
        foreach (LineRenderer line in UnityEngine.Object.FindObjectsOfType<LineRenderer>())
            Assert.True(line.positionCount > 40);
        CarController car = UnityEngine.Object.FindObjectsOfType<CarController>()[0];
        Assert.True(Vector3.Distance(car.transform.position, new Vector3(11.7f, 0.5f, 12.6f)) < 25);
        Assert.Contains("snapshot 64x48, pixel (0, 0) RGBA(0.000, 0.000, 1.000, 1.000)", output.ToString());
    }
}
