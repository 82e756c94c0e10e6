/*
 * Each frame, turns a behaviour state on a child object on or off depending on whether the bucket
 * input of an excavator or loader controller on this object goes beyond a small dead zone.
 */
using UnityEngine;

public class AntiBucketCheat : MonoBehaviour {
    private const float ExcavatorThreshold = 0.008f;
    private const float LoaderThreshold = 0.008f;

    private ExcavatorController _excavatorController;
    private LoaderController _loaderController;
    private IBehaviourState _behaviourState;

    private void Awake() {
        _excavatorController = GetComponent<ExcavatorController>();
        _loaderController = GetComponent<LoaderController>();
        _behaviourState = GetComponentInChildren<IBehaviourState>();
    }

    private void Update() {
        if ((_excavatorController == null && _loaderController == null) || _behaviourState == null) {
            return;
        }

        if (_excavatorController != null) {
            // The absolute value lets either bucket direction count: 0.005 gives false, while
            // -0.01 gives true.
            bool isBucketInputHover = Mathf.Abs(_excavatorController.bucketInput) > ExcavatorThreshold;
            _behaviourState.SetEnabledState(isBucketInputHover);
        }

        if (_loaderController != null) {
            bool isBucketInputHover = Mathf.Abs(_loaderController.bucketInput) > LoaderThreshold;
            _behaviourState.SetEnabledState(isBucketInputHover);
        }
    }
}
