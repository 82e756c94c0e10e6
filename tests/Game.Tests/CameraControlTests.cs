/*
 * These tests build the camera and control-setting components by hand and check how they react to
 * raised events and to time run through Engine. CarCameras takes its target and settings from a
 * vehicle's CarCamerasConfig when control changes. Touch orbiting feeds CarCameras.Orbit, and
 * OrbitCameraResetHandler shows and hides the reset button. Further tests cover TouchOrbit drag
 * scaling and coasting, MouseOrbitImproved reading OrbitCamConfig, the arcade toggle saved to
 * PlayerPrefs, FrameRateHandler, PinchZoom, and the speed-based switch between stationary and
 * moving camera settings.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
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
            var touchOrbit = Make<TouchCameraOrbit>();
            // This wiring forms the chain under test. Horizontal touch orbit turns the cameras, a
            // needed reset goes to the handler, and the handler's button press calls ResetOrbit.
            touchOrbit.OnHorizontalValueChanged.AddListener(cameras.Orbit);
            cameras.OnResetNeeded.AddListener(resetHandler.OnResetNeeded);
            resetHandler.ResetButtonPressed.AddListener(cameras.ResetOrbit);

            var view = new GameObject("Camera position").transform;
            view.position = new Vector3(0f, 3f, -6f);
            var stationary = new CameraSettings();
            // The vehicle starts not controllable. The later ChangeControlTypeEvent naming
            // "Excavator" is what hands the camera its config.
            Vehicle<VehicleControllerBase>(VehicleType.Excavator, VehicleControlType.NotControllable, v =>
            {
                var config = v.gameObject.AddComponent<CarCamerasConfig>();
                config.CameraPos = view;
                config.StationarySettings = stationary;
                config.MovingSettings = new CameraSettings();
                // The true argument keeps the view's world position (0, 3, -6) while it is
                // parented under the vehicle.
                view.SetParent(v.transform, true);
            });

            Raise(new ChangeControlTypeEvent(VehicleControlType.Drivable, "Excavator"));
            Assert.Same(view, cameras.Target);
            Assert.Same(stationary, cameras.StationarySettings);
            // No frame has run, so the camera is expected to move to the view during the event
            // itself.
            Assert.Equal(view.position, cameraGo.transform.position);
            Assert.True(cameras.IsOrbitResetable);
            // The reset button stays hidden until the camera is actually orbited.
            Assert.False(buttonGo.activeSelf);

            // This is one moved touch with a 3-pixel horizontal delta. The touches are cleared
            // after 0.1 s so no further orbit input arrives.
            Input.SetTouches(new Touch { position = new Vector2(600f, 360f), deltaPosition = new Vector2(3f, 0f), phase = TouchPhase.Moved });
            Engine.Run(0.1f);
            Input.SetTouches();
            Assert.True(buttonGo.activeSelf);
            // The camera's x must now differ from the view's, to 2 decimal places.
            Assert.NotEqual(view.position.x, cameraGo.transform.position.x, 2);

            resetButton.OnResetButtonPressed();
            // The 2 s give the reset time to bring the camera back and hide the button.
            Engine.Run(2f);
            Assert.False(buttonGo.activeSelf);
            Assert.Equal(view.position.x, cameraGo.transform.position.x, 2);
        }

        [Fact]
        public void TouchOrbitDragTurnsTheCameraByItsOwnMovementOnlyAndItCoastsAfterRelease()
        {
            var target = new GameObject("Vehicle").transform;
            // The high decay of 50 keeps coasting small next to the drag's own turn.
            TouchOrbit orbit = Make<TouchOrbit>(setup: o => { o.target = target; o.rotationSpeedY = 100f; o.rotationDecayY = 50f; });
            orbit.transform.position = new Vector3(0f, 0f, -10f);
            var pad = Make<UITouchCameraOrbit>();
            Engine.Run(1f);
            // The first drag is a warm-up. Its turn is not measured, and the baseline is read
            // after it.
            Drag(orbit, pad, 1000f, 1100f);
            float before = orbit.transform.eulerAngles.y;

            Drag(orbit, pad, 320f, 448f);
            // 320 and 448 match 0.25 and 0.35 as fractions of 1280. The expected turn is 100 ×
            // (0.1225 − 0.0625) × 0.02 = 0.12 degrees, whatever the warm-up drag did.
            Assert.Equal(100f * (0.35f * 0.35f - 0.25f * 0.25f) * 0.02f, Mathf.DeltaAngle(before, orbit.transform.eulerAngles.y), 3);

            // With decay lowered to 1, the camera must keep turning more than 0.05 degrees in the
            // frame after release.
            orbit.rotationDecayY = 1f;
            Drag(orbit, pad, 320f, 448f);
            float released = orbit.transform.eulerAngles.y;
            Engine.Frame(0.02f);
            Assert.True(Mathf.DeltaAngle(released, orbit.transform.eulerAngles.y) > 0.05f);
        }

        [Fact]
        public void CameraFacersAndTouchOrbitWakeWithoutAMainCamera()
        {
            // No main camera exists here. The empty result expects no errors while the three
            // components are created and run one frame.
            Assert.Equal("", ErrorsOf(() =>
            {
                Make<FaceCamera>();
                Make<FaceCameraY>();
                Make<TouchOrbit>();
                Engine.Frame(0.02f);
            }));
        }

        /// <summary>A drag as the scene passes it on: pointer down to TouchDown, then the pad's drag calls, a frame apart.</summary>
        private static void Drag(TouchOrbit orbit, UITouchCameraOrbit pad, float fromX, float toX)
        {
            // TouchDown comes before the pad's begin, and a frame passes before the drag so the
            // movement spans frames. The 0.1 s run lets the orbit apply it before the drag ends
            // and TouchUp is sent.
            orbit.TouchDown();
            pad.OnBeginDrag(new PointerEventData { position = new Vector2(fromX, 360f) });
            Engine.Frame(0.02f);
            pad.OnDrag(new PointerEventData { position = new Vector2(toX, 360f) });
            Engine.Run(0.1f);
            pad.OnEndDrag(new PointerEventData { position = new Vector2(toX, 360f) });
            orbit.TouchUp();
        }

        [Fact]
        public void OrbitCameraTakesOnlyItsOwnVehicleWhenItBecomesControllable()
        {
            var orbit = MainCamera().AddComponent<MouseOrbitImproved>();
            var crane = Vehicle<VehicleControllerBase>(VehicleType.Crane, VehicleControlType.NotControllable, v =>
            {
                var config = v.gameObject.AddComponent<OrbitCamConfig>();
                config.cameraPos = v.transform;
                config.distanceMin = 4f;
                config.distanceMax = 20f;
                config.distance = 12f;
            });

            // Neither event here may take the camera: the first is not controllable, and the
            // second names another vehicle.
            Raise(new ChangeControlTypeEvent(VehicleControlType.NotControllable, "Crane"));
            Raise(new ChangeControlTypeEvent(VehicleControlType.Opperatable, "Excavator"));
            Assert.Null(orbit.target);
            Raise(new ChangeControlTypeEvent(VehicleControlType.Opperatable, "Crane"));
            Assert.Same(crane.transform, orbit.target);
            // The distances come from the crane's OrbitCamConfig, so they are copied only on the
            // crane's own event.
            Assert.Equal(12f, orbit.distance);
            Assert.Equal(20f, orbit.distanceMax);
        }

        [Fact]
        public void ArcadeToggleIsSavedAndSwitchesTheVehiclesControlsAndPanels()
        {
            var arcadePanel = new GameObject("Arcade controls");
            var advancedPanel = new GameObject("Advanced controls");
            Make<UseArcadeControls>(setup: u =>
            {
                u.ArcadeControls = arcadePanel;
                u.AdvancedControls = advancedPanel;
            });
            var loader = Vehicle<LoaderController>(VehicleType.Loader, VehicleControlType.Opperatable, c =>
            {
                var animations = c.gameObject.AddComponent<VehicleAnimations>();
                // The three play datas line up with the indices 0, 1 and 2 given to arm, bucket
                // and movement below.
                Set(animations, "_playDatas", new[] { new AnimatorPlayData(), new AnimatorPlayData(), new AnimatorPlayData() });
                c.Arm = new AnimationInputData { Index = 0, PositiveInput = VehicleInputs.OuterArmUp, NegativeInput = VehicleInputs.OuterArmDown };
                c.Bucket = new AnimationInputData { Index = 1, ArcadeTime = 10f };
                c.LoaderMovement = new AnimationInputData { Index = 2, ArcadeTime = 10f };
            });
            Toggle toggle = Make<Toggle>();
            var setting = Make<SetArcadeControls>(setup: s => s.toggle = toggle);
            toggle.onValueChanged.AddListener(setting.UseArcadeControls);
            // This frame lets the components start. With no saved setting, the toggle starts on
            // and the arcade panel shows.
            Engine.Frame(0.02f);
            Assert.True(toggle.isOn);
            Assert.True(arcadePanel.activeSelf);
            Assert.False(advancedPanel.activeSelf);

            // Switching the toggle off stores 1 under "Arcade" and swaps to the advanced panel, so
            // here 1 goes with advanced controls.
            toggle.OnPointerClick(new PointerEventData());
            Assert.Equal(1, PlayerPrefs.GetInt("Arcade"));
            Assert.False(arcadePanel.activeSelf);
            Assert.True(advancedPanel.activeSelf);
            CrossPlatformInputManager.SetAxis("Loader", 1f);
            Engine.Run(0.2f);
            // With advanced controls, the Loader axis leaves the arm input at 0.
            Assert.Equal(0f, loader.armInput);

            toggle.OnPointerClick(new PointerEventData());
            // After switching back to arcade, a frame is needed before the still-held Loader axis
            // drives the arm.
            Engine.Frame(0.02f);
            Assert.Equal(0, PlayerPrefs.GetInt("Arcade"));
            Assert.True(loader.armInput > 0f);
        }

        [Fact]
        public void FrameRateHandlerSetsTheRateOnlyWhenEnabled()
        {
            Make<FrameRateHandler>(setup: f =>
            {
                f.IsEnabled = true;
                f.Target = FrameRateHandler.TargetFrameRate.Target_60;
            });
            // No frame runs, so the rate is expected to be set while the handler is made.
            Assert.Equal(60, Application.targetFrameRate);
            Make<FrameRateHandler>(setup: f => f.Target = FrameRateHandler.TargetFrameRate.Target_30);
            // The second handler is not enabled, and the global rate keeps the first handler's 60.
            Assert.Equal(60, Application.targetFrameRate);
        }

        [Fact]
        public void LoaderNeverOffersTheOrbitResetAndZoomIsOffWhileDriving()
        {
            GameObject cameraGo = MainCamera();
            var zoom = cameraGo.AddComponent<PinchZoom>();
            CarCameras cameras = cameraGo.AddComponent<CarCameras>();
            cameraGo.AddComponent<OrbitCameraResetHandler>();

            // The Loader is never resetable, whatever its control type. The Bulldozer is resetable
            // only when it is also drivable.
            Raise(new ControTypeChangedEvent(VehicleControlType.DrivableAndOpperatable, "Loader"));
            Assert.False(cameras.IsOrbitResetable);
            Raise(new ControTypeChangedEvent(VehicleControlType.Opperatable, "Bulldozer"));
            Assert.False(cameras.IsOrbitResetable);
            Raise(new ControTypeChangedEvent(VehicleControlType.DrivableAndOpperatable, "Bulldozer"));
            Assert.True(cameras.IsOrbitResetable);

            // The test name ties a true state to driving, when zoom must be off.
            Raise(new ControlStateChangedEvent(true));
            Assert.False(zoom.enabled);
            Raise(new ControlStateChangedEvent(false));
            Assert.True(zoom.enabled);
        }

        [Fact]
        public void CameraFollowsWithTheMovingSettingsWhileTheVehicleIsFast()
        {
            GameObject cameraGo = MainCamera();
            CarCameras cameras = cameraGo.AddComponent<CarCameras>();
            var body = new GameObject("Dump truck").AddComponent<Rigidbody>();
            cameras.Target = body.transform;
            cameras.VehicleRigidBody = body;
            cameras.StationarySettings = new CameraSettings { Offset = new Vector3(0f, 2f, -5f) };
            cameras.MovingSettings = new CameraSettings { Offset = new Vector3(0f, 4f, -10f) };
            // At 1 m/s, below the 2 m/s switch, the test expects the stationary offset's z of -5.
            // At 3 m/s it expects the moving offset's z of -10, each after 3 s to settle.
            cameras.SwitchCameraAtVelocity = 2f;

            body.velocity = new Vector3(0f, 0f, 1f);
            Engine.Run(3f);
            Assert.Equal(-5f, cameraGo.transform.position.z, 2);
            body.velocity = new Vector3(0f, 0f, 3f);
            Engine.Run(3f);
            Assert.Equal(-10f, cameraGo.transform.position.z, 2);
        }
    }
}
