// Stand-in for the game engine's physics (namespace UnityEngine): rigid bodies that gravity pulls,
// forces push and turn and drag slows, and a floor at y = 0 that stops a falling body and reports
// the collision. Renderer and Collider only carry their enabled flag.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Collision
    {
        public Vector3 impulse { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// A body of uniform density, turned about its position.
    /// </summary>
    public class Rigidbody : Component
    {
        private const float fixedStep = 0.02f;

        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        private bool grounded;

        /// <summary>
        /// A force off the centre also turns the body; Force and Acceleration act for one physics step.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            velocity += force * Change(mode, mass);
            AddTorque(Vector3.Cross(position - transform.position, force), mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += torque * Change(mode, mass / 6);

        private static float Change(ForceMode mode, float inertia) => (mode == ForceMode.Force || mode == ForceMode.Acceleration ? fixedStep : 1) / (mode == ForceMode.Force || mode == ForceMode.Impulse ? inertia : 1);

        internal override void Step(float deltaTime)
        {
            for (var left = deltaTime; left > 0 && !isKinematic; left -= fixedStep) Simulate(Math.Min(fixedStep, left));
        }

        private void Simulate(float dt)
        {
            if (useGravity) velocity += new Vector3(0, -9.81f * dt, 0);
            var p = transform.position + velocity * dt;
            if (p.y <= 0 && velocity.y < 0)
            {
                var hit = new Collision { impulse = new Vector3(0, -velocity.y * mass, 0) };
                p.y = 0;
                velocity.y = 0;
                if (!grounded)
                {
                    grounded = true;
                    foreach (var b in gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, "OnCollisionEnter", hit);
                }
            }
            else if (p.y > 0)
            {
                grounded = false;
            }
            transform.position = p;
            var turn = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
            if (turn > 0) transform.rotation = (Quaternion.AngleAxis(turn, angularVelocity) * transform.rotation).Normalized();
            velocity *= Mathf.Clamp01(1 - drag * dt);
            angularVelocity *= Mathf.Clamp01(1 - angularDrag * dt);
        }
    }
}
