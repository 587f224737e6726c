/*
 * Shifts this background object by a fraction of the main camera's movement each frame, separately
 * on X and Y, to give a sense of depth. Each frame it takes how far the camera moved since the
 * last frame, scales that by the axis factor and eases toward the shifted position.
 */
using UnityEngine;

namespace GateDefence
{
    public class Parallax : MonoBehaviour
    {

        private Transform cam;
        private Vector3 previousCamPos;

        public float distanceX = 0;
        public float distanceY = 0;
        public float smoothingX = 1;
        public float smoothingY = 1;

        private void Awake()
        {
            cam = Camera.main.transform;
            previousCamPos = cam.position;
        }

        private void Update()
        {
            if (distanceX != 0)
            {
                // Opposite to the camera's motion: if the camera moves right by 1 and distanceX is
                // 0.5, the target is 0.5 to the left.
                float parallax = (previousCamPos.x - cam.position.x) * distanceX;

                Vector3 backgroundTargetPosX = new Vector3(transform.position.x + parallax,
                    transform.position.y, transform.position.z);

                // The lerp factor is smoothingX * deltaTime, so only that share of the offset is
                // applied; at smoothing 1 and 60 fps that is about 1/60.
                transform.position = Vector3.Lerp(transform.position,
                    backgroundTargetPosX, smoothingX * Time.deltaTime);
            }

            if (distanceY != 0)
            {
                float parallaxY = (previousCamPos.y- cam.position.y) * distanceY;
                Vector3 backgroundTargetPosY = new Vector3(transform.position.x, 
                    transform.position.y + parallaxY, transform.position.z);
                transform.position = Vector3.Lerp(transform.position, backgroundTargetPosY, smoothingY * Time.deltaTime);
            }

            // Stored after both axes, so each frame measures only that frame's camera motion.
            previousCamPos = cam.position;
        }
    }
}
