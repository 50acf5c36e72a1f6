// Stand-in for Unity's NavMeshAgent: keeps its destination, speed and stop state, and steps
// straight toward the destination each frame (no navigation mesh here); Host.Frame steps it after
// Update, as the engine moves agents.
namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;
        bool stopped;
        public float speed = 3.5f;
        public float stoppingDistance;

        /// <summary>Where it goes.</summary>
        public Vector3 destination { set { target = value; } }
        public void Stop() { stopped = true; }
        public void Resume() { stopped = false; }

        /// <summary>Moves up to speed * deltaTime toward the destination, facing the way it goes, and
        /// halts stoppingDistance short of it.</summary>
        internal void Step(float deltaTime)
        {
            if (stopped || target == null || !enabled || !gameObject.activeInHierarchy) return;
            Vector3 to = target.Value - transform.position;
            float left = to.magnitude - stoppingDistance;
            if (left <= 0) return;
            Vector3 dir = to.normalized;
            transform.position += dir * System.Math.Min(speed * deltaTime, left);
            Vector3 flat = new Vector3(dir.x, 0, dir.z);
            if (flat != Vector3.zero) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
