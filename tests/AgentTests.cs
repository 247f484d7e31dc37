/*
 * Checks the four driving agents as Academy steps them: spawn places, the observation vector, the
 * target, area and obstacle rewards, the keyboard heuristic and the avoiders' distance and heading
 * costs. MakeAgent steps the academy once, so the first episode has begun before a test moves
 * anything. StepReward reads one step's reward as the change in the cumulative reward.
 */
using System;
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Sensors;
using Xunit;

public class AgentTests : SceneTest
{
    /// <summary>
    /// Set by MakeAgent and moved by the tests; the agent reads it through its Target1.
    /// </summary>
    private Transform target;

    // An agent as the scene holds it, past the first step, which begins its first episode.
    private Agent MakeAgent(Type type)
    {
        target = new GameObject("target").transform;
        GameObject car = new GameObject(type.Name);
        car.AddComponent<Rigidbody>();
        car.AddComponent<SphereCollider>();
        dynamic agent = car.AddComponent(type);
        agent.Target1 = target;
        // No test here takes near 100 steps, so no episode ends from this limit.
        agent.MaxStep = 100;
        Send(car, "Awake", "Start");
        // This first step begins the first episode, which places the agent and the target.
        Academy.Instance.EnvironmentStep();
        return agent;
    }

    /// <summary>
    /// Valid only for a step that ends no episode, since ending resets the cumulative reward to 0.
    /// </summary>
    private static float StepReward(Agent agent)
    {
        float before = agent.GetCumulativeReward();
        Academy.Instance.EnvironmentStep();
        return agent.GetCumulativeReward() - before;
    }

    [Theory]
    [InlineData(typeof(carex), 0.5f, -9.19f, 11.7f, 12.6f)]
    [InlineData(typeof(cartar), 0f, -11.76f, -1.35f, 9.77f)]
    [InlineData(typeof(staticavoid), 0.5f, -9.19f, 10.24f, 10.77f)]
    public void EpisodeBeginsAtSpawnAndTarget(Type type, float y, float z, float targetX, float targetZ)
    {
        // cartar spawns at height 0, the others at 0.5.
        Agent agent = MakeAgent(type);
        Assert.Equal(new Vector3(0, y, z), agent.transform.localPosition);
        Assert.Equal(new Vector3(targetX, 0.5f, targetZ), target.localPosition);
    }

    [Fact]
    public void DyavoidBeginsWithinItsRanges()
    {
        // The spawn is random, so only its ranges are checked.
        Agent agent = MakeAgent(typeof(dyavoid));
        Vector3 spawn = agent.transform.localPosition;
        Assert.Equal(0, spawn.y);
        Assert.InRange(spawn.x, -11, 11);
        Assert.InRange(spawn.z, -11, 11);
        Assert.Equal(0.5f, target.localPosition.y);
        Assert.InRange(target.localPosition.x, -13, 13);
        Assert.InRange(target.localPosition.z, -13, 13);
    }

    [Theory]
    [InlineData(typeof(carex))]
    [InlineData(typeof(cartar))]
    [InlineData(typeof(staticavoid))]
    [InlineData(typeof(dyavoid))]
    public void ObservesTargetPositionAndPlanarVelocity(Type type)
    {
        Agent agent = MakeAgent(type);
        target.localPosition = new Vector3(1, 2, 3);
        agent.transform.localPosition = new Vector3(4, 5, 6);
        // The expected list holds the target's three values, the agent's three, then velocity x
        // and z (7 and 8); the velocity's y of 9 is left out.
        agent.GetComponent<Rigidbody>().velocity = new Vector3(7, 9, 8);
        var sensor = new VectorSensor();
        agent.CollectObservations(sensor);
        Assert.Equal(new float[] { 1, 2, 3, 4, 5, 6, 7, 8 }, sensor.observations);
    }

    [Theory]
    [InlineData(typeof(carex))]
    [InlineData(typeof(cartar))]
    [InlineData(typeof(staticavoid))]
    [InlineData(typeof(dyavoid))]
    public void RewardsTargetAreaAndObstacles(Type type)
    {
        Agent agent = MakeAgent(type);
        int episodes = agent.CompletedEpisodes;

        // The target reached: +5 and the episode ends.
        target.localPosition = new Vector3(5, 0.5f, 5);
        agent.transform.localPosition = target.localPosition;
        float reward = agent.GetCumulativeReward();
        Academy.Instance.EnvironmentStep();
        // Ending zeroes the cumulative reward, so the finished episode is read from
        // LastEpisodeReward, to 3 decimals.
        Assert.Equal(reward + 5, agent.LastEpisodeReward, 3);
        Assert.Equal(episodes + 1, agent.CompletedEpisodes);
        Assert.Equal(0, agent.GetCumulativeReward());

        // The area left: -1 replaces the step's reward, and the next episode begins inside it.
        target.localPosition = new Vector3(5, 0.5f, 5);
        agent.transform.localPosition = new Vector3(20, 0.5f, 0);
        reward = agent.GetCumulativeReward();
        Academy.Instance.EnvironmentStep();
        Assert.Equal(reward - 1, agent.LastEpisodeReward, 3);
        Assert.Equal(episodes + 2, agent.CompletedEpisodes);
        Assert.Equal(0, agent.GetCumulativeReward());
        Assert.InRange(agent.transform.localPosition.x, -11, 11);

        // Touching an obstacle: -5 replaces the step's reward while touching, and not once it has left.
        target.localPosition = new Vector3(5, 0.5f, 5);
        agent.transform.localPosition = Vector3.zero;
        float free = StepReward(agent);
        foreach (string tag in new[] { "obs", "dyobs" })
        {
            // Made at the origin with radius 0.5, it touches the agent (distance 0, at most 1);
            // Simulate(0) moves nothing and only reports the touch.
            GameObject obstacle = new GameObject(tag);
            obstacle.tag = tag;
            obstacle.AddComponent<SphereCollider>();
            Physics.Simulate(0);
            Assert.Equal(free - 5, StepReward(agent), 3);
            // At distance 3, more than 1, the pair parts and OnCollisionExit follows.
            obstacle.transform.position = new Vector3(0, 0, 3);
            Physics.Simulate(0);
            Assert.Equal(free, StepReward(agent), 3);
        }
        Assert.Equal(episodes + 2, agent.CompletedEpisodes);
    }

    [Theory]
    [InlineData(typeof(carex))]
    [InlineData(typeof(cartar))]
    [InlineData(typeof(staticavoid))]
    [InlineData(typeof(dyavoid))]
    public void HeuristicDrivesFromTheKeyboardAxes(Type type)
    {
        Agent agent = MakeAgent(type);
        target.localPosition = new Vector3(5, 0.5f, 5);
        agent.transform.localPosition = Vector3.zero;
        Input.SetAxis("Vertical", 0.5f);
        Input.SetAxis("Horizontal", 30);
        Academy.Instance.EnvironmentStep();
        Assert.Equal(30, agent.transform.eulerAngles.y, 3);
        Assert.True(Vector3.Distance(5 * agent.transform.forward, agent.GetComponent<Rigidbody>().velocity) < 1e-4f);
    }

    [Theory]
    [InlineData(typeof(staticavoid))]
    [InlineData(typeof(dyavoid))]
    public void AvoidersPayForDistanceAndHeading(Type type)
    {
        Agent agent = MakeAgent(type);
        agent.transform.localPosition = new Vector3(0, 0.5f, -9);
        target.localPosition = new Vector3(0, 0.5f, 1);
        // A distance of 10 costs -10, plus -0.01 per step; the second target is again 10 away but
        // off to the side, so the heading term alone adds -2.5.
        Assert.Equal(-10 - 0.01f, StepReward(agent), 3);
        target.localPosition = new Vector3(10, 0.5f, -9);
        Assert.Equal(-10 - 2.5f - 0.01f, StepReward(agent), 3);
    }
}
