// A stand-in for the Unity engine, written for this game: boxes for colliders, the floor at y = 0,
// rays from the camera, renderers and sounds that only hold what they were given.
using System;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        // Half the box: size × scale / 2 around the position.
        internal Vector3 Half() => new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y, size.z * transform.localScale.z) * 0.5f;

        internal bool Overlaps(Collider other)
        {
            var d = transform.position - other.transform.position;
            var h = Half() + other.Half();
            return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z;
        }

        internal bool Hit(Ray ray)
        {
            Vector3 o = ray.origin - transform.position, d = ray.direction, h = Half();
            float near = 0, far = float.MaxValue;
            return Slab(o.x, d.x, h.x, ref near, ref far) && Slab(o.y, d.y, h.y, ref near, ref far) && Slab(o.z, d.z, h.z, ref near, ref far);
        }

        private static bool Slab(float origin, float direction, float half, ref float near, ref float far)
        {
            if (direction == 0)
                return Math.Abs(origin) <= half;
            float a = (-half - origin) / direction, b = (half - origin) / direction;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        // The floor is y = 0: a move that would pass below it stops on it.
        public void Move(Vector3 motion)
        {
            // Other colliders are ignored here, unlike Unity, whose CharacterController stops or
            // slides on them; a move ending exactly at y = 0 leaves isGrounded false.
            var to = transform.position + motion;
            isGrounded = to.y < 0;
            if (isGrounded)
                to.y = 0;
            transform.position = to;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit { }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // hitInfo carries no data in this stub, unlike Unity, which fills in the point,
            // collider and distance of the nearest hit.
            hitInfo = new RaycastHit();
            return SceneManager.Live<Collider>().Any(c => c.Hit(ray));
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => SceneManager.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        // An 800×600 screen seen with a 60° vertical field of view.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float perPixel = MathF.Tan(MathF.PI / 6) / 300;
            var local = new Vector3((position.x - 400) * perPixel, (position.y - 300) * perPixel, 1);
            return new Ray { origin = transform.position, direction = transform.TransformDirection(local) };
        }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }
}
