// Stand-in for A* Pathfinding Project: AIPath walks straight at its target or destination at its
// speed (no graph), AstarPath.Scan counts the scans.
using UnityEngine;

namespace Pathfinding
{
    public class NavGraph
    {
    }

    public class AIPath : MonoBehaviour
    {
        public Transform target;
        public Vector3 destination;
        public float speed = 1f;
        public float maxSpeed = 1f;
        public bool canMove = true;
        public bool canSearch = true;

        private void Update()
        {
            if (!canMove) return;
            Vector3 goal = target != null ? target.position : destination;
            transform.position = Vector3.MoveTowards(transform.position, goal, speed * Time.deltaTime);
        }
    }
}

public class AstarPath : MonoBehaviour
{
    public int Scans;
    public void Scan(Pathfinding.NavGraph graph) => Scans++;
}
