// Stand-in for UnityEngine.Animator, AudioSource and ParticleSystem (Unity engine): plain holders of their values;
// nothing animates, sounds or emits.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        public AnimatorCullingMode cullingMode { get; set; }

        /// <summary>
        /// Any parameter name is stored here; Unity instead warns when the controller has no
        /// parameter of that name.
        /// </summary>
        public void SetInteger(string name, int value) { ints[name] = value; }

        public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            readonly ParticleSystem owner;
            internal MainModule(ParticleSystem owner) { this.owner = owner; }
            /// <summary>
            /// This setter takes a new duration at any time, whereas Unity refuses the change while
            /// the system is playing.
            /// </summary>
            public float duration { get { return owner.duration; } set { owner.duration = value; } }
        }

        float duration = 5f;

        public MainModule main { get { return new MainModule(this); } }
        public float time { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }

        public void Play() { isPlaying = true; isPaused = false; }
        public void Pause() { isPlaying = false; isPaused = true; }
        public void Stop() { isPlaying = false; isPaused = false; time = 0f; }

        // As in Unity, simulating leaves the system paused at the simulated time.
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = restart ? t : time + t;
            isPlaying = false;
            isPaused = true;
        }
    }
}
