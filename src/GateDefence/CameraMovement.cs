/*
 * Pans the camera horizontally by mouse or touch drag while the game is in progress. Its y and z
 * stay at their starting values. Every frame, bounds are recomputed from the camera's view size
 * and both players' positions, so the view stays between the two players. Start places the camera
 * over the local player, clamped to those bounds.
 */
using UnityEngine;
using GateDefence.Managers;

namespace GateDefence
{
    public class CameraMovement : MonoBehaviour
    {

        private float dist;
        private float height;
        Vector3 MouseStart;

        Vector3 derp;
        Camera cam;

        Vector2 min, max;
        Vector2 direction;

        void Start()
        {
            // cam must be set before CalculateBounds, because Camera2DBounds reads its size and
            // aspect.
            cam = Camera.main;
            dist = transform.position.z;
            height = transform.position.y;

            CalculateBounds();
            SetupStartPosition();
        }

        void SetupStartPosition()
        {
            PlayerManager player = GameManager.instance.FindPlayer(true);
            Vector3 vecPos = MoveInside(player.transform.position, min, max);
            vecPos.y = height;
            vecPos.z = dist;
            transform.position = vecPos;
        }

        void Update()
        {
            CalculateBounds();

            if (GameManager.instance.Get_curGameState() == GameState.inGame)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    MouseStart = new Vector3(Input.mousePosition.x, transform.position.y, dist);
                    MouseStart = Camera.main.ScreenToWorldPoint(MouseStart);
                    MouseStart.z = transform.position.z;
                }
                else if (Input.GetMouseButton(0))
                {
                    Vector3 MouseMove = new Vector3(Input.mousePosition.x, transform.position.y, dist);
                    MouseMove = Camera.main.ScreenToWorldPoint(MouseMove);
                    MouseMove.z = transform.position.z;

                    // Subtracting the drag delta moves the camera opposite to the pointer, so the
                    // world appears to follow the finger.
                    Vector3 final = transform.position - (MouseMove - MouseStart);
                    final = MoveInside(final, min, max);
                    // y and z are restored after clamping, so only x is effectively limited.
                    final.z = dist;
                    final.y = height;
                    transform.position = final;
                }
            }
        }

        public void CalculateBounds()
        {
            Bounds camBounds = Camera2DBounds();
            PlayerManager left = GameManager.instance.FindPlayer(true);
            PlayerManager right = GameManager.instance.FindPlayer(false);

            // Example: orthographic size 5 and aspect 2 give a 20×10 view centred at zero. With
            // players at x 0 and 50, min.x becomes 10 and max.x becomes 40, which keeps the view
            // edges between the players. The Vector2 targets drop z.
            min = camBounds.max + Vector3.Min(left.transform.position, right.transform.position);
            max = camBounds.min + Vector3.Max(left.transform.position, right.transform.position);
        }

        Bounds Camera2DBounds()
        {
            float worldScreenHeight = cam.orthographicSize * 2;
            return new Bounds(Vector3.zero, new Vector3(worldScreenHeight * cam.aspect, worldScreenHeight, 0));
        }

        Vector3 MoveInside(Vector3 current, Vector3 pMin, Vector3 pMax)
        {
            // If the players are closer together than the view width, min exceeds max; because Min
            // is applied last, max wins.
            current = Vector3.Max(current, pMin);
            current = Vector3.Min(current, pMax);

            return current;
        }

    }
}
