using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class CameraControlTests : VehicleTest
    {
        [Fact]
        public void ControlTypeChangeHandsTheCameraItsTargetAndTheOrbitResetButtonShowsAndHides()
        {
            GameObject cameraGo = MainCamera();
            CarCameras cameras = cameraGo.AddComponent<CarCameras>();
            var resetHandler = cameraGo.AddComponent<OrbitCameraResetHandler>();
            var buttonGo = new GameObject("Reset button");
            var resetButton = Make<OrbitResetButton>(setup: b => b.Target = buttonGo);
            var touchOrbit = Make<TouchCameraOrbit>(setup: o => o.OnHorizontalValueChanged = new TouchCameraOrbit.FloatEvent());
            touchOrbit.OnHorizontalValueChanged.AddListener(cameras.Orbit);
            cameras.OnResetNeeded = new UnityEngine.Events.UnityEvent();
            cameras.OnResetNeeded.AddListener(resetHandler.OnResetNeeded);
            resetHandler.ResetButtonPressed = new UnityEngine.Events.UnityEvent();
            resetHandler.ResetButtonPressed.AddListener(cameras.ResetOrbit);

            var view = new GameObject("Camera position").transform;
            view.position = new Vector3(0f, 3f, -6f);
            var stationary = new CameraSettings();
            Vehicle<VehicleControllerBase>(VehicleType.Excavator, VehicleControlType.NotControllable, v =>
            {
                var config = v.gameObject.AddComponent<CarCamerasConfig>();
                config.CameraPos = view;
                config.StationarySettings = stationary;
                config.MovingSettings = new CameraSettings();
                view.SetParent(v.transform, true);
            });

            Raise(new ChangeControlTypeEvent(VehicleControlType.Drivable, "Excavator"));
            Assert.Same(view, cameras.Target);
            Assert.Same(stationary, cameras.StationarySettings);
            Assert.Equal(view.position, cameraGo.transform.position);
            Assert.True(cameras.IsOrbitResetable);
            Assert.False(buttonGo.activeSelf);

            Input.SetTouches(new Touch { position = new Vector2(600f, 360f), deltaPosition = new Vector2(3f, 0f), phase = TouchPhase.Moved });
            Engine.Run(0.1f);
            Input.SetTouches();
            Assert.True(buttonGo.activeSelf);
            Assert.NotEqual(view.position.x, cameraGo.transform.position.x, 2);

            resetButton.OnResetButtonPressed();
            Engine.Run(2f);
            Assert.False(buttonGo.activeSelf);
            Assert.Equal(view.position.x, cameraGo.transform.position.x, 2);
        }
    }
}
