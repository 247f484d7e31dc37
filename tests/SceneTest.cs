using System;
using UnityEngine;
using Xunit;

// The scene is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its objects in the scene; this takes them out again.
public abstract class SceneTest : IDisposable
{
    public void Dispose()
    {
        foreach (GameObject gameObject in UnityEngine.Object.FindObjectsOfType<GameObject>())
            UnityEngine.Object.Destroy(gameObject);
        Physics.Simulate(0);
        Input.SetAxis("Vertical", 0);
        Input.SetAxis("Horizontal", 0);
    }

    protected static void Send(GameObject gameObject, params string[] messages)
    {
        foreach (string message in messages)
            gameObject.SendMessage(message);
    }
}
