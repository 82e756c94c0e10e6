// Stand-in for Curvy's SplineController (FluffyUnderware.Curvy.Controllers): moves its object along a spline at Speed world units per second and reports reaching the end.
using UnityEngine;

namespace FluffyUnderware.Curvy.Controllers
{
    public class SplineController : MonoBehaviour
    {
        public CurvySpline Spline;

        /// <summary>Distance along the spline, in world units, where the controller starts.</summary>
        public float InitialPosition;

        /// <summary>World units per second; negative moves towards the start.</summary>
        public float Speed;

        /// <summary>Raised when movement reaches an end of an open spline.</summary>
        public CurvySplineMoveEvent OnEndReached = new CurvySplineMoveEvent();

        private float _position;

        public bool IsInitialized { get; private set; }

        /// <summary>Distance along the spline, in world units; setting it places the object there.</summary>
        public float Position
        {
            get { return _position; }
            set
            {
                _position = value;
                Place();
            }
        }

        /// <summary>Starts on the spline at InitialPosition.</summary>
        public void Prepare()
        {
            if (Spline == null)
            {
                return;
            }
            IsInitialized = true;
            Position = InitialPosition;
        }

        private void Update()
        {
            if (!IsInitialized)
            {
                Prepare();
            }
            if (!IsInitialized || Speed == 0f)
            {
                return;
            }
            float length = Spline.Length;
            float next = _position + Speed * Time.deltaTime;
            if (Spline.Closed)
            {
                Position = length > 0f ? Mathf.Repeat(next, length) : 0f;
                return;
            }
            bool wasAtEnd = Speed > 0f ? _position >= length : _position <= 0f;
            Position = Mathf.Clamp(next, 0f, length);
            bool atEnd = Speed > 0f ? _position >= length : _position <= 0f;
            if (atEnd && !wasAtEnd)
            {
                OnEndReached.Invoke(new CurvySplineMoveEventArgs(this, Spline));
            }
        }

        private void Place()
        {
            if (Spline == null)
            {
                return;
            }
            float length = Spline.Length;
            float tf = length > 0f ? _position / length : 0f;
            transform.position = Spline.Interpolate(tf);
            Vector3 tangent = Spline.GetTangent(tf);
            if (tangent != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(tangent);
            }
        }
    }

    [System.Serializable]
    public class CurvySplineMoveEvent : UnityEngine.Events.UnityEvent<CurvySplineMoveEventArgs>
    {
    }

    public class CurvySplineMoveEventArgs
    {
        public readonly SplineController Sender;
        public readonly CurvySpline Spline;

        public CurvySplineMoveEventArgs(SplineController sender, CurvySpline spline)
        {
            Sender = sender;
            Spline = spline;
        }
    }
}
