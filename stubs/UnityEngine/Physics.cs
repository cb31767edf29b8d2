// Stand-in for the Unity engine's physics: a plain model on the ground plane, no gravity.
// BoxCollider is an axis-aligned box; a Rigidbody is pushed by AddForce and its wheels' motor torque,
// slowed by their brake torque, turned by the front wheels' steer angle, and told of new overlaps.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal Vector3 min { get { return transform.position + center - size / 2; } }
        internal Vector3 max { get { return transform.position + center + size / 2; } }

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = min, b = max, c = other.min, d = other.max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }

        internal static List<BoxCollider> All()
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy && go.GetComponent<BoxCollider>() is BoxCollider box) boxes.Add(box);
            return boxes;
        }
    }

    public struct WheelHit
    {
        public Collider collider;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
    }

    /// <summary>Drives along its forward, turned by steerAngle degrees about the vertical.</summary>
    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// Here rpm is a writable field that Rigidbody.Step sets, while Unity's WheelCollider.rpm
        /// is read-only.
        /// </summary>
        public float motorTorque, brakeTorque, steerAngle, rpm;

        internal Vector3 drive { get { return Quaternion.AngleAxis(steerAngle, Vector3.up) * transform.forward; } }

        /// <summary>The topmost box under the wheel.</summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            Vector3 p = transform.position;
            foreach (BoxCollider box in BoxCollider.All())
            {
                Vector3 a = box.min, b = box.max;
                if (p.x >= a.x && p.x <= b.x && p.z >= a.z && p.z <= b.z && b.y <= p.y + 1e-4f
                    && (hit.collider == null || b.y > ((BoxCollider)hit.collider).max.y))
                    hit.collider = box;
            }
            return hit.collider != null;
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        /// <summary>
        /// centerOfMass is only stored and has no effect on the motion here, unlike Unity.
        /// </summary>
        public Vector3 velocity, centerOfMass;
        Vector3 force;
        readonly HashSet<BoxCollider> touching = new HashSet<BoxCollider>();

        public void AddForce(Vector3 f) { force += f; }

        internal void Step(float dt)
        {
            WheelCollider[] wheels = GetComponentsInChildren<WheelCollider>();
            float brake = 0;
            WheelCollider steered = null;
            foreach (WheelCollider w in wheels)
            {
                force += w.drive * (w.motorTorque / w.radius);
                brake += w.brakeTorque / w.radius;
                if (w.steerAngle != 0) steered = w;
            }
            force.y = 0;
            velocity += force * (dt / mass);
            velocity.y = 0;
            force = Vector3.zero;
            float speed = velocity.magnitude, slow = brake * dt / mass;
            velocity = speed <= slow ? Vector3.zero : velocity * ((speed - slow) / speed);
            if (steered != null)
            {
                Vector3 ahead = steered.transform.forward;
                float wheelbase = 0;
                foreach (WheelCollider w in wheels)
                    wheelbase = Math.Max(wheelbase, Math.Abs(Vector3.Dot(steered.transform.position - w.transform.position, ahead)));
                double turn = Vector3.Dot(velocity, ahead) * dt * Math.Tan(steered.steerAngle * Math.PI / 180) / wheelbase;
                Quaternion q = Quaternion.AngleAxis((float)(turn * 180 / Math.PI), Vector3.up);
                transform.rotation = q * transform.rotation;
                velocity = q * velocity;
            }
            transform.position += velocity * dt;
            foreach (WheelCollider w in wheels)
                w.rpm = (float)(Vector3.Dot(velocity, w.transform.forward) / (2 * Math.PI * w.radius) * 60);
            Collide();
        }

        void Collide()
        {
            BoxCollider own = GetComponent<BoxCollider>();
            if (own == null) return;
            foreach (BoxCollider other in BoxCollider.All())
            {
                // Overlapping boxes are never pushed apart, and only a new overlap raises
                // OnCollisionEnter. Unity resolves the contact and also sends OnCollisionStay and
                // OnCollisionExit.
                if (other == own || !own.Overlaps(other)) { touching.Remove(other); continue; }
                if (!touching.Add(other)) continue;
                Collision hit = new Collision { gameObject = other.gameObject, collider = other };
                foreach (Component c in gameObject.components.ToArray())
                    if (c is MonoBehaviour m) Engine.Send(m, "OnCollisionEnter", hit);
            }
        }
    }
}
