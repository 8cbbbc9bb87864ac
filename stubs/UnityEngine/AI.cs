// Stand-in for the Unity engine (UnityEngine.AI): a NavMeshAgent walks straight at its destination
// on the ground plane, facing where it goes, and stops once within stoppingDistance (as Unity's, a
// frame's step may end a little inside it).
using System.Linq;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        Vector3 m_Destination;
        bool m_HasPath;


        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        internal void Move(float dt)
        {
            if (!enabled || isStopped || !m_HasPath) return;
            Vector3 d = m_Destination - transform.position;
            d.y = 0;
            float dist = d.magnitude;
            if (dist <= stoppingDistance || dist < 1E-4f) return;
            float step = Mathf.Min(speed * dt, dist);
            Vector3 dir = d / dist;
            transform.position += dir * step;
            transform.rotation = Quaternion.LookRotation(dir);
        }
    }
}

namespace UnityEngine
{
    internal static class NavMesh
    {
        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (AI.NavMeshAgent a in go.components.OfType<AI.NavMeshAgent>().ToList())
                        if (!a.destroyed) a.Move(dt);
        }
    }
}
