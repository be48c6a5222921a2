/*
 * Turns a press and horizontal drag into a swipe or a tap. While the press is held, Update
 * measures X speed as previous minus current mouse X per second: 10 pixels left in 0.016 s gives
 * 625, past the 300 threshold, so onSwipe fires once with a positive value. Releasing without a
 * swipe fires onTap. Presses are ignored while the game is paused, and the OnMouse callbacks need
 * a collider.
 */
using System;
using UnityEngine;

namespace lanbevo.GameLogic
{
    public class SwipeController : MonoBehaviour
    {
        private Vector3 _prevPosition;


        [SerializeField]
        float _swipeTreshold = 300;
        bool _isClicked;

        public event Action onTap;
        public event Action<float> onSwipe;

        private void Update()
        {
            if (_isClicked && Input.touchCount <= 1)
            {
                float offset = (_prevPosition.x - Input.mousePosition.x) / Time.deltaTime;

                _prevPosition = Input.mousePosition;

                if (Mathf.Abs(offset) > _swipeTreshold)
                {
                    _isClicked = false;

                    onSwipe?.Invoke(offset);
                }
            }
        }

        private void OnMouseDown()
        {
            if (GameController.instance.isGamePaused)
            {
                return;
            }
            _isClicked = true;
            _prevPosition = Input.mousePosition;
        }

        private void OnMouseUp()
        {
            if (GameController.instance.isGamePaused)
            {
                return;
            }

            if (_isClicked)
            {
                _isClicked = false;
                onTap?.Invoke();
            }
        }
    }
}
