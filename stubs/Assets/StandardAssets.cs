// Stand-in for Unity Standard Assets' UnityStandardAssets.Characters.ThirdPerson.AICharacterControl: a plain stand-in that sends its NavMeshAgent to the target each frame.
using UnityEngine;
using UnityEngine.AI;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class AICharacterControl : MonoBehaviour
    {
        public Transform target;

        public NavMeshAgent agent { get; private set; }

        void Start()
        {
            agent = GetComponentInChildren<NavMeshAgent>();
        }

        void Update()
        {
            if (target != null && agent != null)
                agent.SetDestination(target.position);
        }
    }
}
