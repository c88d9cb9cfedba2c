// Stand-in for the Unity 4 engine (UnityEngine.dll), not the engine itself: plain physics with
// axis-aligned boxes, a plain orthographic camera, renderers, sound that prints what it plays, and
// animation that prints the clip it plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }

        internal bool Contains(Vector3 p)
        {
            Vector3 min, max;
            Bounds(out min, out max);
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }
    }

    // An axis-aligned box: its center and size scaled by the object's scale.
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Only the center follows rotation here, and the extents stay aligned with the world axes;
        /// in Unity the whole box turns with its object.
        /// </summary>
        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(transform.lossyScale, size);
            Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
            min = c - half;
            max = c + half;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public struct ContactPoint
    {
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public class Collision
    {
        public ContactPoint[] contacts { get; internal set; }
    }

    public static class Physics
    {
        static List<Collider> Active()
        {
            return Player.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
        }

        // The nearest active box that the ray enters, skipping boxes that hold its origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (var c in Active().Where(c => !c.Contains(origin)))
            {
                Vector3 min, max;
                c.Bounds(out min, out max);
                float near = 0, far = maxDistance;
                float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(v[i]) < 1e-7f) { if (o[i] < lo[i] || o[i] > hi[i]) far = -1; continue; }
                    float t1 = (lo[i] - o[i]) / v[i], t2 = (hi[i] - o[i]) / v[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near <= best)
                {
                    best = near;
                    hitInfo.collider = c;
                    hitInfo.point = origin + d * near;
                }
            }
            return hitInfo.collider != null;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin, amax, bmin, bmax;
            a.Bounds(out amin, out amax);
            b.Bounds(out bmin, out bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        // Each frame: trigger enter, or collision enter, stay and exit, to both objects.
        internal static void Step()
        {
            // Unity sends these messages only when one of the two objects has a Rigidbody; here
            // any two overlapping colliders on different objects count.
            var cols = Active();
            var now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if (cols[i].gameObject != cols[j].gameObject && Overlap(cols[i], cols[j]))
                        now.Add(Tuple.Create(cols[i], cols[j]));
            var before = Player.Overlaps(now);
            foreach (var p in now)
            {
                bool trigger = p.Item1.isTrigger || p.Item2.isTrigger, started = !before.Contains(p);
                // Triggers get only OnTriggerEnter here; Unity also sends OnTriggerStay while they
                // overlap and OnTriggerExit when they part.
                if (trigger && started) { Tell(p.Item1, p.Item2, "OnTriggerEnter"); Tell(p.Item2, p.Item1, "OnTriggerEnter"); }
                else if (!trigger) { string m = started ? "OnCollisionEnter" : "OnCollisionStay"; Tell(p.Item1, p.Item2, m); Tell(p.Item2, p.Item1, m); }
            }
            foreach (var p in before.Where(p => !now.Contains(p) && !p.Item1.isTrigger && !p.Item2.isTrigger))
            {
                Tell(p.Item1, p.Item2, "OnCollisionExit");
                Tell(p.Item2, p.Item1, "OnCollisionExit");
            }
        }

        static void Tell(Collider self, Collider other, string message)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            object arg = other;
            if (!message.StartsWith("OnTrigger"))
                arg = new Collision { contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other, point = other.transform.position } } };
            Player.Send(self.gameObject, message, arg);
        }
    }

    // A plain orthographic view: the screen's centre at the camera, 5 world units to half the
    // screen's height, along the camera's right and up axes, z along its forward.
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Player.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        float Scale { get { return Screen.height / 2f / 5f; } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(Screen.width / 2f + Vector3.Dot(d, transform.right) * Scale, Screen.height / 2f + Vector3.Dot(d, transform.up) * Scale, Vector3.Dot(d, transform.forward));
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + transform.right * ((p.x - Screen.width / 2f) / Scale) + transform.up * ((p.y - Screen.height / 2f) / Scale) + transform.forward * p.z;
        }
    }

    public class Renderer : Component
    {
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (!clip) return;
            // isPlaying stays true until Stop, even for a clip that does not loop; in Unity it
            // turns false when the clip ends.
            isPlaying = true;
            Player.Print("sound " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (isPlaying && clip) Player.Print("sound " + clip.name + " stopped");
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot) Player.Print("sound " + oneShot.name);
        }
    }

    public class Animation : Behaviour
    {
        public bool Play(string animation)
        {
            Player.Print("animation " + animation);
            // Always true whatever the name; Unity returns false when the clip cannot be played.
            return true;
        }
    }
}
