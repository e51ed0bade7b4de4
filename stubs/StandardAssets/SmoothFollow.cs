// Stand-in for Unity Standard Assets' SmoothFollow (UnityStandardAssets.Utility), with the project's
// members RotationY and Free: each LateUpdate the camera sits distance behind the target and height
// above it, turned by RotationY (with Free the target's own turn is left out), looking at the target.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
        public float distance = 8;
        public float height = 3;
        public float RotationY;
        public bool Free;

        void LateUpdate()
        {
            if (target == null)
            {
                return;
            }
            float yaw = (Free ? 0 : target.eulerAngles.y) + RotationY;
            transform.position = target.position - Quaternion.Euler(0, yaw, 0) * Vector3.forward * distance + Vector3.up * height;
            transform.LookAt(target);
        }
    }
}
