// Stand-in for Unity's Standard Assets (CrossPlatformInputManager's virtual buttons, SmoothFollow) and for
// CnControls' virtual axes. The start sets buttons and axes from typed input.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>(), upFrame = new Dictionary<string, int>();

        /// <summary>The button goes down (and is held) from the next frame.</summary>
        public static void SetButtonDown(string name) { held.Add(name); downFrame[name] = Time.frameCount + 1; }
        public static void SetButtonUp(string name) { held.Remove(name); upFrame[name] = Time.frameCount + 1; }
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => downFrame.TryGetValue(name, out int frame) && frame == Time.frameCount;
        public static bool GetButtonUp(string name) => upFrame.TryGetValue(name, out int frame) && frame == Time.frameCount;
    }
}

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
        public float distance = 10f, height = 5f;

        void LateUpdate()
        {
            if (!target) return;
            transform.position = target.position - target.forward * distance + Vector3.up * height;
            transform.LookAt(target);
        }
    }
}

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}
