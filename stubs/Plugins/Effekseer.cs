// Stand-in for the Effekseer plug-in (effect assets, EffekseerSystem, EffekseerEmitter, handles and
// the post-processing renderer base). No renderer here: playing an effect prints one line and gives
// a handle that exists until it is stopped.
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Effekseer
{
    public class EffekseerEffectAsset : ScriptableObject { }

    public struct EffekseerHandle
    {
        internal static readonly Dictionary<int, (string name, float speed)> playing = new Dictionary<int, (string, float)>();
        static int s_next;
        readonly int m_id;

        internal EffekseerHandle(string name)
        {
            m_id = ++s_next;
            playing[m_id] = (name, 1f);
        }

        public bool exists => playing.ContainsKey(m_id);

        public float speed
        {
            get => exists ? playing[m_id].speed : 0f;
            set
            {
                if (exists)
                {
                    playing[m_id] = (playing[m_id].name, value);
                }
            }
        }

        public void Stop()
        {
            if (playing.Remove(m_id, out var effect))
            {
                Host.Output.WriteLine($"[effect] {effect.name} stops");
            }
        }
    }

    public static class EffekseerSystem
    {
        public static EffekseerHandle PlayEffect(EffekseerEffectAsset effectAsset, Vector3 location)
        {
            Host.Output.WriteLine($"[effect] {effectAsset.name} plays at {location}");
            return new EffekseerHandle(effectAsset.name);
        }
    }

    public class EffekseerEmitter : MonoBehaviour
    {
        public EffekseerEffectAsset effectAsset;

        public EffekseerHandle Play()
        {
            var name = effectAsset ? effectAsset.name : gameObject.name;
            Host.Output.WriteLine($"[effect] {name} plays at {transform.position}");
            return new EffekseerHandle(name);
        }
    }
}

// Effekseer's renderer base for the post-processing stack: a type only, nothing is rendered here.
public class PostProcessingStackEffekseerRenderer<T> : PostProcessEffectRenderer<T> where T : PostProcessEffectSettings
{
}
