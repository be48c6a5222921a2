/*
 * Spins a wheel of socks by drag and snaps it to fixed steps. Setup reparents GameController's
 * socks evenly around the wheel and sets the step to 360/(3 × sock count). OnDrag turns the wheel
 * by the signed angle of the pointer around the pivot. OnEndDrag picks a snapped target, adding
 * extra steps for a fast last move. Update then coasts while the angular speed stays above the
 * threshold and snaps afterwards, or slerps toward the target.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace lanbevo.GameLogic
{
    public class WheelController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField]
        private Transform _wheelTransform;
        [SerializeField]
        private GameObject _sockPrefab;

        private float _originRotation;
        private float _startRotation;
        private float _newRotation;

        [SerializeField]
        private float _interpolationSpeed = 10;
        private float _stepRotation;

        private float _offsetAngle;

        private Vector3 _startPosition;
        private Vector3 _pivotPoint;
        private Vector3 _previousPosition;
        private float _angleVelocity;
        private float _previousTime;
        private bool _isDrag;

        [SerializeField]
        private float _deseleration = 1;

        [SerializeField]
        private float _angleVelocityTreshold = 0.2f;

        public void Setup()
        {
            // Resets the wheel so the origin rotation and snap steps start from its unrotated
            // pose.
            _wheelTransform.localRotation = Quaternion.identity;
            _originRotation = _wheelTransform.rotation.eulerAngles.z;
            _newRotation = _originRotation;
            _pivotPoint = _wheelTransform.position;

            int count = GameController.instance.sockInstances.Count;

            int stepsCount = 3 * count;


            _stepRotation = 360f / stepsCount;
            float rotateStep = 360f / count;
            float radius = GameController.instance.wheelRadius;
            for (int i = 0; i < count; i++)
            {
                // Socks start at the top (90°) and go counter-clockwise; with 3 socks they sit at
                // 90°, 210° and 330°.
                float angle = Mathf.Deg2Rad * (rotateStep * i + 90);
                float x = Mathf.Cos(angle) * radius;
                float y = Mathf.Sin(angle) * radius;
                Vector3 pos = new Vector3(x, y, 0);
                var sock = GameController.instance.sockInstances[i];
                // Parenting makes the socks turn with the wheel.
                sock.transform.SetParent(_wheelTransform);
                sock.transform.localPosition = pos;
            }

        }
        private void Update()
        {
            if (!_isDrag)
            {
                if (_angleVelocity > _angleVelocityTreshold)
                {
                    // Coasting lowers the speed by _deseleration per second, then adds that many
                    // degrees per frame in the last drag's direction.
                    _angleVelocity -= Time.deltaTime * _deseleration;

                    var euler = _wheelTransform.rotation.eulerAngles + new Vector3(0, 0, _angleVelocity * Mathf.Sign(_offsetAngle));
                    _wheelTransform.rotation = Quaternion.Euler(euler);

                    _newRotation = euler.z;


                    if (_angleVelocity < _angleVelocityTreshold)
                    {
                        // Once the speed drops below the threshold, the target becomes the step
                        // nearest the coasted angle plus one more step in the drag direction.
                        int step = Mathf.RoundToInt((_newRotation + Mathf.Sign(_offsetAngle) * _stepRotation) / _stepRotation);
                        _newRotation = _originRotation + step * _stepRotation;
                    }
                }
                else
                {
                    if (_wheelTransform.rotation != Quaternion.Euler(0, 0, _newRotation))
                    {
                        // Slerp with deltaTime × speed covers a fraction of the remaining gap each
                        // frame, easing into the target.
                        _wheelTransform.rotation = Quaternion.Slerp(_wheelTransform.rotation, Quaternion.Euler(0, 0, _newRotation), Time.deltaTime * _interpolationSpeed);
                    }
                }

            }
        }

        #region IBeginDragHandler & IDragHandler & IEndDragHandler
        public void OnBeginDrag(PointerEventData eventData)
        {
            // A z of 0 in ScreenToWorldPoint, with z zeroed afterwards, keeps the pointer in the
            // wheel's XY plane so angles measure rotation about Z only.
            _startPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            _startPosition.z = 0;
            _previousPosition = _startPosition;

            _startRotation = _wheelTransform.rotation.eulerAngles.z;
            _isDrag = true;
        }

        public void OnDrag(PointerEventData eventData)
        {
            // Multi-touch drags are ignored so a second finger does not jerk the wheel.
            if (Input.touchCount > 1) return;

            var currentPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            currentPosition.z = 0;
            Vector3 startDir = _startPosition - _pivotPoint;
            Vector3 currentDir = currentPosition - _pivotPoint;
            _offsetAngle = Vector3.SignedAngle(startDir, currentDir, Vector3.forward);

            _newRotation = _startRotation + _offsetAngle;
            _wheelTransform.rotation = Quaternion.Euler(0, 0, _newRotation);

            Vector3 previousDir = _previousPosition - _pivotPoint;
            // Speed here is the degrees moved since the previous drag event, not degrees per
            // second.
            _angleVelocity = Mathf.Abs(Vector3.SignedAngle(previousDir, currentDir, Vector3.forward));

            _previousPosition = currentPosition;
            _previousTime = Time.time;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            _isDrag = false;


            // Each 4° of the last move adds a step. With a 9° move, 40° steps and a 50° angle,
            // step is 2, and (50 + 80)/40 = 3.25 rounds to 3, giving a target of origin + 120°.
            float step = Mathf.Floor(_angleVelocity / 4);
            int newStep = Mathf.RoundToInt((_newRotation + Mathf.Sign(_offsetAngle) * _stepRotation * step) / _stepRotation);
            _newRotation = _originRotation + newStep * _stepRotation;
        }

        #endregion
    }
}
