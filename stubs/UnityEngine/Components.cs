// Stand-in for the Unity engine's built-in components and services: Camera, Rigidbody (gravity down to the
// ground at y 0), colliders and Physics casts, NavMeshAgent, Animator, Animation, AudioSource, LineRenderer,
// assets (AudioClip, Sprite, Material), Resources, Application, GUILayout and SceneManager.
// Nothing is rendered, animated or heard: these keep the state the game sets and reads.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Rigidbody : Behaviour
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;

        /// <summary>The force acts for one physics step of 0.02 s.</summary>
        public void AddForce(Vector3 force) => velocity += force * 0.02f / mass;

        void FixedUpdate()
        {
            if (useGravity && (transform.position.y > 0 || velocity.y > 0)) velocity.y -= 9.81f * Time.deltaTime;
            transform.position += velocity * Time.deltaTime;
            if (useGravity && transform.position.y <= 0 && velocity.y < 0)
            {
                transform.position = new Vector3(transform.position.x, 0, transform.position.z);
                velocity = Vector3.zero;
            }
        }
    }

    /// <summary>Every collider is taken as a sphere of half a unit round its object.</summary>
    public class Collider : Behaviour { public bool isTrigger; }
    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class SphereCollider : Collider { }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    /// <summary>Casts meet the solid colliders only (the project setting that keeps queries off triggers).</summary>
    public static class Physics
    {
        const float colliderRadius = 0.5f;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            SphereCast(origin, 0, direction, out hitInfo, maxDistance);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 way = direction.normalized;
            float reach = radius + colliderRadius;
            foreach (var c in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>()).Where(c => c.enabled && !c.isTrigger))
            {
                Vector3 toCenter = c.transform.position - origin;
                if (toCenter.magnitude <= reach) continue;   // a cast ignores the colliders it starts in
                float along = Vector3.Dot(toCenter, way), aside = (toCenter - way * along).magnitude;
                if (aside > reach) continue;
                float distance = along - System.MathF.Sqrt(reach * reach - aside * aside);
                if (distance < 0 || distance > maxDistance || (hitInfo.collider != null && distance >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = c, distance = distance, point = origin + way * distance };
            }
            return hitInfo.collider != null;
        }
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }

    /// <summary>No animator controller asset is here, so no named state is ever playing.</summary>
    public struct AnimatorStateInfo
    {
        public bool IsName(string name) => false;
    }

    public class Animation : Behaviour { }

    public class AudioClip : Object { public float length; }
    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        float end;
        public bool isPlaying => clip != null && Time.time < end;
        public void Play() => end = clip != null ? Time.time + clip.length : 0;
    }

    public class LineRenderer : Behaviour
    {
        public Material[] sharedMaterials = new Material[0];
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The start registers a prefab under its name; it leaves the scene and never runs.</summary>
        public static void Add(GameObject prefab)
        {
            foreach (var g in prefab.Tree())
            {
                g.inScene = false;
                Engine.objects.Remove(g);
            }
            assets[prefab.name] = prefab;
        }

        public static Object Load(string path) => assets.TryGetValue(path, out var asset) ? asset : null;
    }

    public static class Application
    {
        static readonly string dataPath = System.Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), ".config", "unity3d", "game");

        public static string persistentDataPath => Directory.CreateDirectory(dataPath).FullName;
    }

    public static class GUILayout
    {
        /// <summary>This frame's labels, for the start to show.</summary>
        public static readonly List<string> labels = new List<string>();
        public static void Label(string text) => labels.Add(text);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName, 0, null);

        /// <summary>Loads over a tenth of a second, its progress rising to 0.9 until the scene is there.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.LoadScene(sceneName, 0.1f, operation);
            return operation;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public bool isStopped;
        Vector3? target;

        public Vector3 destination { get => target ?? transform.position; set => target = value; }

        /// <summary>Walks straight toward the destination on the ground, facing the way it goes.</summary>
        void FixedUpdate()
        {
            Vector3 way = destination - transform.position;
            way.y = 0;
            if (isStopped || way.magnitude <= stoppingDistance) return;
            transform.rotation = Quaternion.LookRotation(way);
            transform.position += way.normalized * System.MathF.Min(speed * Time.deltaTime, way.magnitude - stoppingDistance);
        }
    }
}
