/*
 * Pans the camera within a world-space rectangle set by Initialize. Each frame, once initialized,
 * Update applies three inputs in turn: the mouse near a screen edge, the arrow keys, and a
 * middle-button drag. Every one of them goes through Move, and so do CenterTo and LeftCenterTo.
 * Move trims the shift so that the corners of the visible screen stay inside the rectangle. Until
 * Initialize runs, _camera is null, so Update does nothing and the centering methods cannot be
 * used.
 */
using UnityEngine;
using BusinessLogic;
using BusinessLogic.Notifications;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Assets.Scripts
{
    public class CameraScroll : MonoBehaviour
    {
        /// <summary>
        /// Multiplies the raw per-frame mouse axis delta during a middle-button drag; it is not
        /// scaled by frame time.
        /// </summary>
        public float DragSpeed = 0.225f;
        /// <summary>
        /// World units per second; the Move helpers scale it by Time.deltaTime, so the speed does
        /// not depend on frame rate.
        /// </summary>
        public float ArrowsScrollSpeed = 10.0f;
        public float MouseScrollSpeed = 10.0f;
        /// <summary>
        /// Width in screen pixels of the edge band that triggers scrolling.
        /// </summary>
        public float ScrollMargin = 10.0f;

        private Camera _camera;
        /// <summary>
        /// World-space limits the view must stay inside, taken at Initialize.
        /// </summary>
        private Vector3 _leftBottomCorner;
        private Vector3 _rightTopCorner;

        public void CenterTo(Vector2 center)
        {
            // The world point under the screen centre; shifting by the difference puts the target
            // there.
            var screenCenter = _camera.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height / 2f));
            var shift = new Vector3(center.x, center.y) - screenCenter;
            Move(new Vector3(shift.x, shift.y, 0.0f));
        }

        /// <summary>
        /// Assigning _camera here is what lets Update start moving the camera.
        /// </summary>
        public void Initialize(Vector3 leftBottomCorner, Vector3 rightTopCorner)
        {
            _leftBottomCorner = leftBottomCorner;
            _rightTopCorner = rightTopCorner;
            _camera = gameObject.GetComponent<Camera>();
        }

        public void LeftCenterTo(Vector2 center)
        {
            // Uses the point at a quarter of the screen width, so the target ends up in the middle
            // of the left half of the view.
            var screenLeftCenter = _camera.ScreenToWorldPoint(new Vector3(Screen.width / 4f,Screen.height / 2f));
            var shift = new Vector3(center.x, center.y) - screenLeftCenter;
            Move(new Vector3(shift.x, shift.y, 0.0f));
        }

        private void ArrowsMove()
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                MoveLeft(ArrowsScrollSpeed);
            }
            if (Input.GetKey(KeyCode.RightArrow))
            {
                MoveRight(ArrowsScrollSpeed);
            }
            if (Input.GetKey(KeyCode.UpArrow))
            {
                MoveUp(ArrowsScrollSpeed);
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                MoveDown(ArrowsScrollSpeed);
            }
        }

        private void MiddleMouseMove()
        {
            if (Input.GetMouseButton(2))
            {
                // The axes are negated so the scene follows the pointer: dragging right moves the
                // camera left.
                Move(new Vector3(Input.GetAxis("Mouse X") * -DragSpeed, Input.GetAxis("Mouse Y") * -DragSpeed, 0.0f));
            }
        }

        private void MouseAtBorderMove()
        {
            float mousePositionX = Input.mousePosition.x;
            float mousePositionY = Input.mousePosition.y;
            // A pointer outside the game window never scrolls, even though it lies beyond a
            // margin.
            if (mousePositionX < 0 || mousePositionX > Screen.width || mousePositionY < 0 || mousePositionY > Screen.height)
            {
                return;
            }

            // Each axis is checked on its own, so a pointer in a corner scrolls diagonally. With
            // ScrollMargin 10 and width 1920, x < 10 scrolls left and x >= 1910 scrolls right.
            if (mousePositionX < ScrollMargin)
            {
                MoveLeft(MouseScrollSpeed);
            }

            if (mousePositionX >= Screen.width - ScrollMargin)
            {
                MoveRight(MouseScrollSpeed);
            }

            if (mousePositionY < ScrollMargin)
            {
                MoveDown(MouseScrollSpeed);
            }

            if (mousePositionY >= Screen.height - ScrollMargin)
            {
                MoveUp(MouseScrollSpeed);
            }
        }

        private void Move(Vector3 shift)
        {
            // The current world positions of the screen's bottom-left and top-right corners; the
            // shift is tested against these.
            Vector3 leftBottomCamera = _camera.ScreenToWorldPoint(new Vector3());
            Vector3 rightTopCamera = _camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));

            // A shift that would push an edge past its limit is cut back to land exactly on the
            // limit. For example, with a limit x of 0, a view left at 1 and shift.x of -3, the
            // result would be -2, so shift.x becomes -1. Right and top are checked last, so they
            // win when the view is larger than the rectangle.
            if (_leftBottomCorner.x > (leftBottomCamera + shift).x)
            {
                shift.x = _leftBottomCorner.x - leftBottomCamera.x;
            }
            if (_leftBottomCorner.y > (leftBottomCamera + shift).y)
            {
                shift.y = _leftBottomCorner.y - leftBottomCamera.y;
            }
            
            if (_rightTopCorner.x < (rightTopCamera + shift).x)
            {
                shift.x = _rightTopCorner.x - rightTopCamera.x;
            }
            if (_rightTopCorner.y < (rightTopCamera + shift).y)
            {
                shift.y = _rightTopCorner.y - rightTopCamera.y;
            }

            transform.Translate(shift);
        }

        private void MoveDown(float scrollSpeed)
        {
            Move(Vector3.down * scrollSpeed * Time.deltaTime);
        }

        private void MoveLeft(float scrollSpeed)
        {
            Move(Vector3.left * scrollSpeed * Time.deltaTime);
        }

        private void MoveRight(float scrollSpeed)
        {
            Move(Vector3.right * scrollSpeed * Time.deltaTime);
        }

        private void MoveUp(float scrollSpeed)
        {
            Move(Vector3.up * scrollSpeed * Time.deltaTime);
        }

        private void Update()
        {
            if (_camera == null)
            {
                return;
            }

            MouseAtBorderMove();
            ArrowsMove();
            MiddleMouseMove();
        }
    }
}
