// Stand-in for the ML-Agents package (Unity.MLAgents), which is not here. No trainer process and no
// trained model are here either, so, as the package does then, decisions come from Heuristic.
using System.Collections.Generic;
using UnityEngine;
using Unity.MLAgents.Actuators;
using Unity.MLAgents.Sensors;

namespace Unity.MLAgents
{
    public class Agent : MonoBehaviour
    {
        public int MaxStep;
        private bool episodeBegun;
        private float stepReward;
        private float episodeReward;

        public int StepCount { get; private set; }
        public int CompletedEpisodes { get; private set; }
        // The reward of the last finished episode, as the trainer received it.
        public float LastEpisodeReward { get; private set; }

        public virtual void OnEpisodeBegin()
        {
        }

        public virtual void CollectObservations(VectorSensor sensor)
        {
        }

        public virtual void OnActionReceived(ActionBuffers actions)
        {
        }

        public virtual void Heuristic(in ActionBuffers actionsOut)
        {
        }

        public void AddReward(float increment)
        {
            stepReward += increment;
            episodeReward += increment;
        }

        public void SetReward(float reward)
        {
            episodeReward += reward - stepReward;
            stepReward = reward;
        }

        public float GetCumulativeReward()
        {
            return episodeReward;
        }

        // Reports the episode, then begins the next one at once.
        public void EndEpisode()
        {
            // The package logs nothing when an episode ends; this line is this stub's own.
            Debug.Log(gameObject.name + " episode " + CompletedEpisodes + " ended: reward " + episodeReward + ", steps " + StepCount);
            LastEpisodeReward = episodeReward;
            CompletedEpisodes++;
            episodeReward = 0;
            stepReward = 0;
            StepCount = 0;
            OnEpisodeBegin();
        }

        /// <summary>
        /// Every EnvironmentStep here collects observations and acts for every agent, while the
        /// package does so only when a decision is requested, as a DecisionRequester does.
        /// </summary>
        internal void Step()
        {
            if (!episodeBegun)
            {
                episodeBegun = true;
                OnEpisodeBegin();
            }
            stepReward = 0;
            CollectObservations(new VectorSensor());
            // The agents here read two continuous actions.
            var actions = new ActionBuffers(new float[2]);
            Heuristic(in actions);
            OnActionReceived(actions);
            StepCount++;
            if (MaxStep > 0 && StepCount >= MaxStep)
                EndEpisode();
        }
    }

    public class Academy
    {
        public static Academy Instance { get; } = new Academy();

        public void EnvironmentStep()
        {
            foreach (Agent agent in Object.FindObjectsOfType<Agent>())
                agent.Step();
        }
    }
}

namespace Unity.MLAgents.Sensors
{
    public class VectorSensor
    {
        public readonly List<float> observations = new List<float>();

        public void AddObservation(float observation)
        {
            observations.Add(observation);
        }

        public void AddObservation(Vector3 observation)
        {
            observations.Add(observation.x);
            observations.Add(observation.y);
            observations.Add(observation.z);
        }
    }
}

namespace Unity.MLAgents.Actuators
{
    public struct ActionSegment<T>
    {
        private readonly T[] array;

        public ActionSegment(T[] array)
        {
            this.array = array;
        }

        public T this[int index]
        {
            get { return array[index]; }
            set { array[index] = value; }
        }
    }

    public struct ActionBuffers
    {
        public ActionBuffers(float[] continuousActions)
        {
            ContinuousActions = new ActionSegment<float>(continuousActions);
        }

        public ActionSegment<float> ContinuousActions { get; private set; }
    }
}
