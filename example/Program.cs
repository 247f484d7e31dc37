// Plays the engine's part for the scripts in src/: builds one scene in code, sends Awake and Start
// to every object, then runs its frames and prints what happened.
// Usage: dotnet run --project example -- [agent] [frames] [Vertical] [Horizontal]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Unity.MLAgents;
using UnityStandardAssets.Vehicles.Car;

public static class Program
{
    public static int Main(string[] args)
    {
        // Looked up case-sensitively as a type with no namespace in the assembly that declares
        // carex.
        string agentName = args.Length > 0 ? args[0] : "staticavoid";
        int frames = args.Length > 1 ? int.Parse(args[1]) : 500;
        Type agentType = typeof(carex).Assembly.GetType(agentName);
        // IsSubclassOf is false for Agent itself, so only a class derived from it gets past;
        // anything else exits with code 1.
        if (agentType == null || !agentType.IsSubclassOf(typeof(Agent)))
        {
            Console.Error.WriteLine("usage: [carex|cartar|staticavoid|dyavoid] [frames] [Vertical] [Horizontal]");
            return 1;
        }
        // The keyboard a person would hold: the agent's Heuristic reads it.
        Input.SetAxis("Vertical", args.Length > 2 ? float.Parse(args[2], CultureInfo.InvariantCulture) : 0);
        // A missing axis is held at 0; the invariant culture reads "0.5" the same on every locale.
        Input.SetAxis("Horizontal", args.Length > 3 ? float.Parse(args[3], CultureInfo.InvariantCulture) : 0);

        // With no collider the target is never in a collision; the agent moves it at each
        // episode's start.
        GameObject target = new GameObject("Target1");
        GameObject agentCar = Car(agentName, "Untagged", Vector3.zero);
        // Physics.Simulate moves a car with a Rigidbody by its velocity and reports its sphere's
        // touches.
        agentCar.AddComponent<Rigidbody>();
        Agent agent = (Agent)agentCar.AddComponent(agentType);
        ((dynamic)agent).Target1 = target.transform;
        // This is above the default 500 frames, so episodes end only on the agent's own
        // conditions.
        agent.MaxStep = 5000;
        var trails = new List<LineRenderer> { Trail(agentCar, typeof(liner)) };

        // Radius 1 plus the agent's 0.5 means they touch at a distance of 1.5 or less.
        GameObject obstacle = Car("obstacle", "obs", new Vector3(5, 0.5f, 0));
        obstacle.GetComponent<SphereCollider>().radius = 1;

        // The waypoint cars, each with a short route of its own; their Start puts them at their spawns.
        var routes = new (Type mover, Vector3[] points)[]
        {
            (typeof(knowagent1), new[] { new Vector3(3, 0.5f, 8.3f), new Vector3(3, 0.5f, 3) }),
            (typeof(knowagent2), new[] { new Vector3(-7.1f, 0.5f, -5), new Vector3(-2, 0.5f, -5) }),
            (typeof(knowagent3), new[] { new Vector3(0, 0.5f, 12.36f), new Vector3(0, 0.5f, 6) }),
            (typeof(knowagent4), new[] { new Vector3(-6.79f, 0.5f, 6), new Vector3(-2, 0.5f, 6) }),
            (typeof(knowagent5), new[] { new Vector3(12.75f, 0.5f, 4), new Vector3(8, 0.5f, 4) }),
            (typeof(WaypointMover), new[] { new Vector3(-1.9f, 0.5f, 2), new Vector3(-6, 0.5f, 2) }),
            (typeof(WaypointRunnerOne), new[] { new Vector3(0, 0.5f, -5), new Vector3(5, 0.5f, -5) }),
        };
        GameObject runner = null;
        foreach (var route in routes)
        {
            // These cars have no Rigidbody, so in Physics they touch only the agent and the red
            // car.
            runner = Car(route.mover.Name, "dyobs", Vector3.zero);
            dynamic waypoints = runner.AddComponent(route.mover);
            waypoints.point_list = route.points.ToList();
        }
        // The last car, WaypointRunnerOne's, draws the WaypointRunnerTwo trail.
        trails.Add(Trail(runner, typeof(WaypointRunnerTwo)));

        GameObject redCar = Car("redrule", "dyobs", Vector3.zero);
        redCar.AddComponent<Rigidbody>();
        redCar.AddComponent<redrule>();
        trails.Add(Trail(redCar, typeof(dronliner)));

        // A Standard Assets car that Utils steers to the agent's target.
        GameObject carObject = new GameObject("car");
        carObject.transform.position = new Vector3(-10, 0.5f, -10);
        // With no Rigidbody or collider, only Move2Position moves it, and it never collides.
        CarController car = carObject.AddComponent<CarController>();

        Camera camera = new GameObject("camera").AddComponent<Camera>();
        camera.backgroundColor = Color.blue;

        // Awake reaches every object before any Start, as in the engine.
        Send("Awake");
        Send("Start");
        for (int frame = 1; frame <= frames; frame++)
        {
            // The order is Update, steering, agent steps, then physics, so touches that Simulate
            // finds show in the agents' rewards on the next frame's step.
            Send("Update");
            Utils.Move2Position(car, target.transform.position);
            Academy.Instance.EnvironmentStep();
            // Time.deltaTime stays 0.02, so the default 500 frames are 10 simulated seconds.
            Physics.Simulate(Time.deltaTime);
            // For 250 frames this prints at 100, 200 and 250.
            if (frame % 100 == 0 || frame == frames)
            {
                float carDistance = Vector3.Distance(car.transform.position, target.transform.position);
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
                    "frame {0}: {1} at {2}, reward {3:F3}, steps {4}, episodes {5}; trails {6}; car {7:F2} from the target, overlap {8}",
                    frame, agentName, agent.transform.position, agent.GetCumulativeReward(), agent.StepCount, agent.CompletedEpisodes,
                    string.Join(", ", trails.Select(line => line.gameObject.name + " " + line.positionCount)),
                    carDistance, Utils.isOverlap(car.transform.position, target.transform.position, 4)));
            }
        }
        Texture2D image = Utils.RTImage(camera, 64, 48);
        Console.WriteLine("snapshot " + image.width + "x" + image.height + ", pixel (0, 0) " + image.GetPixel(0, 0));
        return 0;
    }

    private static GameObject Car(string name, string tag, Vector3 position)
    {
        GameObject car = new GameObject(name);
        car.tag = tag;
        car.transform.position = position;
        car.AddComponent<SphereCollider>();
        return car;
    }

    // Adds a trail drawer to the car, with the clone that holds its LineRenderer.
    private static LineRenderer Trail(GameObject car, Type drawer)
    {
        // Named after the drawer type, which is the name printed beside the point count.
        LineRenderer line = new GameObject(drawer.Name).AddComponent<LineRenderer>();
        dynamic trail = car.AddComponent(drawer);
        trail.clone = line.gameObject;
        return line;
    }

    private static void Send(string message)
    {
        // The objects are collected into an array first, so objects created while the message runs
        // do not receive it.
        foreach (GameObject gameObject in UnityEngine.Object.FindObjectsOfType<GameObject>())
            gameObject.SendMessage(message);
    }
}
