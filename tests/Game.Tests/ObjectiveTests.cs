/*
 * Tests for mission objectives and the parts that feed them. The dump and cement trucks report
 * progress to their objectives through paired events components, and a crane's rope and hook carry
 * a crate to a drop-off zone. Parking spots count down while hitboxes are covered, hitboxes filter
 * what touches them, a pickup reparents what it holds, and forklift pallets report on an event
 * bus. Tests build objects with the inherited helpers, wire listeners by hand, advance time with
 * Engine.Frame and Engine.Run, and deliver physics callbacks through SendMessage. Input is faked
 * by setting CrossPlatformInputManager buttons by the enum's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using WelbeVel.Events.Impl;
using WelbeVel.Tools;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The unqualified Make, Vehicle, Prefab and Set helpers used throughout come from VehicleTest.
    /// Set writes a component field by its name, such as "_playDatas" or "_checkingMode".
    /// </summary>
    public class ObjectiveTests : VehicleTest
    {
        /// <summary>A collider with a tag and a layer, to be sent in trigger messages.</summary>
        private static BoxCollider Body(string tag, int layer = 0, Transform parent = null)
        {
            // The layer defaults to 0. Tests pass 9 for the crane's ground, which is the bit set
            // in CableMask, and 8 or 9 for the layer-checked hitbox.
            var go = new GameObject(tag);
            go.tag = tag;
            go.layer = layer;
            if (parent != null)
            {
                // With worldPositionStays false, the child keeps its zero local pose and so sits
                // on its parent's position. Load and Pallet rely on this for their child
                // colliders.
                go.transform.SetParent(parent, false);
            }
            // The collider is returned because the trigger messages sent by the tests take a
            // Collider argument.
            return go.AddComponent<BoxCollider>();
        }

        private static MeshRenderer Marker()
        {
            var marker = new GameObject("Marker").AddComponent<MeshRenderer>();
            // Each marker gets its own material, so the color one component sets can be read back
            // from that renderer without touching another marker.
            marker.sharedMaterial = new Material();
            return marker;
        }

        private static PickupObject Load(string name)
        {
            // The Rigidbody is on the root and the only BoxCollider is on the child tagged "Load".
            // GetComponentInChildren in Stay and the exit message therefore both find that child.
            PickupObject load = Make<PickupObject>(name, p => p.gameObject.AddComponent<Rigidbody>());
            Body("Load", 0, load.transform);
            return load;
        }

        private static void Stay(Component zone, PickupObject load)
        {
            // The zone is sent the load's child collider, the same way a physics trigger would
            // report it.
            zone.gameObject.SendMessage("OnTriggerStay", load.GetComponentInChildren<BoxCollider>());
        }

        /// <summary>The vehicle's parts, one play data each.</summary>
        private static void Animations(GameObject vehicle, int parts)
        {
            // Each AnimationInputData.Index used by a controller must point into this array. The
            // dump truck uses slots 0 and 1, the cement truck slot 0, and the crane passes 3.
            var playDatas = new AnimatorPlayData[parts];
            for (int i = 0; i < parts; i++)
            {
                playDatas[i] = new AnimatorPlayData();
            }
            Set(vehicle.AddComponent<VehicleAnimations>(), "_playDatas", playDatas);
        }

        /// <summary>Presses an on-screen button for one frame.</summary>
        private static void Press(VehicleInputs input)
        {
            // Presses and releases happen between frames, so the controller sees the button held
            // for exactly one 0.02 s frame. The release is only processed on whatever frame the
            // caller runs next.
            CrossPlatformInputManager.SetButtonDown(input.ToString());
            Engine.Frame(0.02f);
            CrossPlatformInputManager.SetButtonUp(input.ToString());
        }

        private static Slider ProgressBar()
        {
            // No listener is added to the slider here. The dump and cement tests only read its
            // value after running the engine.
            return Make<DumpCementUIEvents>("Progress", u => u.gameObject.AddComponent<Slider>()).GetComponent<Slider>();
        }

        /// <summary>The mission's stars, with the given gate bound to star two.</summary>
        private static StarManager Stars(BoolGateBase starTwo)
        {
            return Make<StarManager>("Mission", m =>
            {
                var binder = m.gameObject.AddComponent<StarRewardBinder>();
                // Only slot 1, star two, has a gate. Slots 0 and 1 of the array stand for stars
                // one and two.
                binder.Gates = new[] { null, starTwo, null };
                // BinderEvents.BonusFailed is forwarded to the binder, which is how a failed gate
                // can clear StarTwoState.
                m.gameObject.AddComponent<BinderEvents>().BonusFailed.AddListener(binder.StarFailed);
            });
        }

        private static DumpObjective DumpObjective()
        {
            return Make<DumpObjective>("Dump objective", o =>
            {
                // A 1 s dump time makes currentDumpProgress equal to seconds dumped, capped at 1.
                o.totalDumpTimeSeconds = 1f;
                // The wiring runs both ways. DumpObjectiveEvents start and end drive the
                // objective, and the objective's progress, completion and control-type events go
                // back out through the same component.
                var events = o.gameObject.AddComponent<DumpObjectiveEvents>();
                events.DumpingStart.AddListener(o.DumpingStart);
                events.DumpingEnd.AddListener(o.DumpingEnd);
                o.DumpProgress.AddListener(events.OnDumpingProgressEvent);
                o.DumpComplete.AddListener(events.OnDumpingCompleteEvent);
                o.SetControlTypeEvent.AddListener(events.ChangeControlType);
            });
        }

        /// <summary>Cement rises 2 a second from 0 to 2; the good band is 0.8 to 1.2.</summary>
        private static CementObjective CementObjective()
        {
            return Make<CementObjective>("Cement objective", o =>
            {
                // With a 2 max height reached over 1 s, the cement rises 0.04 per 0.02 s frame.
                // The good band is 1 ± 0.2, that is 0.8 to 1.2.
                o.cementObject = new GameObject("Cement").transform;
                o.cementMaxHeight = 2f;
                o.totalCementTimeSeconds = 1f;
                o.cementGoodMarker = new GameObject("Mark").transform;
                o.cementGoodHeight = 1f;
                o.cementGoodRange = 0.2f;
                // Only one good marker exists, so goodMarkers[0] is the one whose color the cement
                // tests check.
                o.goodMarkers = new[] { Marker() };
                // This uses the same two-way wiring as the dump objective, but through
                // CementObjectiveEvents.
                var events = o.gameObject.AddComponent<CementObjectiveEvents>();
                events.CementStart.AddListener(o.CementStart);
                events.CementEnd.AddListener(o.CementEnd);
                o.CementProgress.AddListener(events.OnCementProgressEvent);
                o.CementComplete.AddListener(events.OnCementCompleteEvent);
                o.SetControlTypeEvent.AddListener(events.ChangeControlType);
            });
        }

        [Fact]
        public void TippingTheBedDumpsForTheObjectiveTimeAndLoweringItCompletesTheObjective()
        {
            // The slider is made first, before the objective and the truck.
            Slider progress = ProgressBar();
            DumpObjective objective = DumpObjective();
            var load = new GameObject("Sand").transform;
            var truck = Vehicle<DumpTruckController>(VehicleType.DumpTruck, VehicleControlType.NotControllable, c =>
            {
                // There are two animated parts: the dump bed at index 0, driven by VehicleAction,
                // and the hatch at index 1, which has no input assigned here.
                Animations(c.gameObject, 2);
                c.InputDataDump = new AnimationInputData { Index = 0, Speed = 10f, PositiveInput = VehicleInputs.VehicleAction };
                c.InputDataHatch = new AnimationInputData { Index = 1, Speed = 10f };
                // SandMesh is the transform whose z scale the test reads as the remaining load.
                c.SandMesh = load;
                var events = c.gameObject.AddComponent<DumpTruckEvents>();
                // The truck's start and end go out through DumpTruckEvents, while progress and
                // completion come back into the controller.
                c.DumpingStart.AddListener(events.DumpingStart);
                c.DumpingEnd.AddListener(events.DumpingEnd);
                events.DumpProgress.AddListener(c.OnDumpTruckProgress);
                events.DumpingComplete.AddListener(c.OnDumpingComplete);
            });
            // The objective is made Active before any input arrives.
            objective.SetObjectiveState(MissionObjectiveState.Active);

            Press(VehicleInputs.VehicleAction);
            Engine.Run(0.8f);
            // The third argument rounds both values to one decimal place. With the 1 s dump time,
            // only part of the 0.8 s run has been counted as dumping by this point.
            Assert.Equal(0.3f, progress.value, 1);
            Engine.Run(1f);
            Assert.Equal(1f, progress.value);
            // After a full dump the sand mesh is flattened to zero depth.
            Assert.Equal(0f, load.localScale.z);
            // Finishing the dump time alone does not complete the objective while the bed is still
            // raised.
            Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);

            Press(VehicleInputs.VehicleAction);
            Engine.Run(1f);
            // The second press lowers the bed. After 1 s, part 0 is back at normalized time 0, and
            // only then does the objective read Complete.
            Assert.Equal(0f, truck.GetComponent<VehicleAnimations>().GetNormalizedTime(0));
            Assert.Equal(MissionObjectiveState.Complete, objective.ObjectiveState);
        }

        [Fact]
        public void LoweringTheBedEarlyKeepsTheDumpedTimeAndTheObjectiveOpen()
        {
            // No truck is built here. Calls on a fresh DumpTruckEvents reach the objective without
            // any listener being added in this test.
            DumpObjective objective = DumpObjective();
            objective.SetObjectiveState(MissionObjectiveState.Active);
            var truckEvents = Make<DumpTruckEvents>();

            truckEvents.DumpingStart();
            Engine.Run(0.6f);
            truckEvents.DumpingEnd();
            // Idle time after DumpingEnd adds nothing, so progress stays at the 0.6 s already
            // dumped.
            Engine.Run(1f);
            Assert.Equal(0.6f, objective.currentDumpProgress, 3);
            Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);

            truckEvents.DumpingStart();
            Engine.Run(0.6f);
            // The second 0.6 s would bring the total to 1.2, but progress is capped at 1.
            Assert.Equal(1f, objective.currentDumpProgress);
            truckEvents.DumpingEnd();
            // Completion shows only once DumpingEnd arrives with the progress full.
            Assert.Equal(MissionObjectiveState.Complete, objective.ObjectiveState);
        }

        [Fact]
        public void TurningTheChutePoursCementToItsMarkAndOverflowingCostsTheBonusStar()
        {
            Slider progress = ProgressBar();
            CementObjective objective = CementObjective();
            // The cement objective itself is passed as star two's gate.
            StarManager stars = Stars(objective);
            var chute = new GameObject("Chute").transform;
            var pour = new GameObject("Pour").AddComponent<ParticleSystem>();
            Vehicle<CementTruckController>(VehicleType.CementTruck, VehicleControlType.NotControllable, c =>
            {
                Animations(c.gameObject, 1);
                // Looping with Speed 1 turns the chute. tubeSpeed, cementFX and the start and end
                // events tie the pour effect and the objective to that turn.
                c.InputData = new AnimationInputData { Speed = 1f, Looping = true, PositiveInput = VehicleInputs.VehicleAction };
                c.cementTube = chute;
                c.tubeSpeed = 100f;
                c.cementFX = new[] { pour };
                var events = c.gameObject.AddComponent<CementTruckEvents>();
                c.CementStart.AddListener(events.CementStart);
                c.CementEnd.AddListener(events.CementEnd);
                events.CementComplete.AddListener(c.OnCementComplete);
            });
            objective.SetObjectiveState(MissionObjectiveState.Active);

            // The chute needs 0.9 s to turn out; then the cement rises 0.04 a frame.
            Press(VehicleInputs.VehicleAction);
            // After 0.9 s of turning, 0.5 s of pouring remains, which is 25 frames × 0.04 = 1.0.
            // That height lies in the 0.8 to 1.2 band, so the marker is green and the star holds.
            Engine.Run(1.4f);
            Assert.True(pour.isPlaying);
            Assert.Equal(1f, objective.cementObject.localPosition.y, 1);
            Assert.Equal(Color.green, objective.goodMarkers[0].material.color);
            Assert.True(stars.StarTwoState);

            // Ten more frames raise the cement to 1.4, above 1.2, and star two is lost.
            Engine.Run(0.2f);
            Assert.False(stars.StarTwoState);
            // The press frame still pours. The next frame shows the effect stopped and the
            // objective Complete even though the cement overshot.
            Press(VehicleInputs.VehicleAction);
            Engine.Frame(0.02f);
            Assert.False(pour.isPlaying);
            Assert.Equal(MissionObjectiveState.Complete, objective.ObjectiveState);
            // There were 0.72 s of pouring in all (0.5 + 0.2 + 0.02) against the 1 s total. That
            // is also 1.44 of the 2 max height.
            Assert.Equal(0.72f, progress.value, 2);
        }

        [Fact]
        public void CementStoppedBelowTheBandLeavesTheObjectiveOpenAndFillingItLaterKeepsTheStar()
        {
            CementObjective objective = CementObjective();
            StarManager stars = Stars(objective);
            objective.SetObjectiveState(MissionObjectiveState.Active);
            var truckEvents = Make<CementTruckEvents>();
            // One frame runs before the first event is sent.
            Engine.Frame(0.02f);

            truckEvents.CementStart();
            // With no chute here, pouring starts at once: 0.3 s × 2 = 0.6. That is below the 0.8
            // lower edge, so the marker is yellow and ending the pour leaves the objective open.
            Engine.Run(0.3f);
            truckEvents.CementEnd();
            Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);
            Assert.Equal(Color.yellow, objective.goodMarkers[0].material.color);

            truckEvents.CementStart();
            // Another 0.2 s adds 0.4, for a height of 1.0 in the middle of the band. Ending the
            // pour there completes the objective and keeps star two.
            Engine.Run(0.2f);
            truckEvents.CementEnd();
            Assert.Equal(1f, objective.cementObject.localPosition.y, 3);
            Assert.Equal(MissionObjectiveState.Complete, objective.ObjectiveState);
            Assert.True(stars.StarTwoState);
        }

        /// <summary>Holds an on-screen button for the given seconds, then lets go for a frame.</summary>
        private static void Hold(VehicleInputs input, float seconds)
        {
            CrossPlatformInputManager.SetButtonDown(input.ToString());
            Engine.Run(seconds);
            CrossPlatformInputManager.SetButtonUp(input.ToString());
            // One more frame runs with the button up, so whatever the test checks next is the
            // state after the release.
            Engine.Frame(0.02f);
        }

        /// <summary>
        /// A crane whose cable starts 10 above the ground (layer 9, the rope's mask); the rope runs out
        /// 0.2 a frame. The hook comes from its prefab.
        /// </summary>
        private CraneController Crane(float cableOffset, out BoxCollider ground)
        {
            PlayerPrefs.SetInt("Arcade", 1);
            // The box is 1 high and centered at -0.5, so its top face lies at the ground's
            // transform y. That is 0 at first, which is 10 below the cable start.
            ground = Body("Ground", 9);
            ground.center = new Vector3(0f, -0.5f, 0f);
            ground.size = new Vector3(40f, 1f, 40f);
            GameObject hookPrefab = Prefab("Hook");
            var hook = hookPrefab.AddComponent<CraneHook>();
            hook.Rigidbody = hookPrefab.AddComponent<Rigidbody>();
            hook.SphereCollider = hookPrefab.AddComponent<SphereCollider>();
            hook.HookLocation = new GameObject("Hook point").transform;
            hook.HookLocation.SetParent(hookPrefab.transform, false);
            // Layer 10 is what a hooked object is moved to, as the crane test asserts on the
            // crate.
            hook.HookedMask.LayerIndex = 10;
            return Vehicle<CraneController>(VehicleType.Crane, VehicleControlType.Opperatable, c =>
            {
                Animations(c.gameObject, 3);
                c.CablesStartLocation = new GameObject("Cable start").transform;
                c.CablesStartLocation.position = new Vector3(0f, 10f, 0f);
                c.HookBone = new GameObject("Hook bone").transform;
                c.CraneHookPrefab = hookPrefab;
                // With MaxcableLength 12 and CableOffset added to the measured ground distance,
                // the rope length comes out as in the rope test's numbers.
                c.MaxcableLength = 12f;
                c.CableOffset = cableOffset;
                // Only layer 9, the ground, is in the cable's mask.
                c.CableMask = 1 << 9;
                c.HookExtent = new AnimationInputData { Speed = 100f, PositiveInput = VehicleInputs.HookDown, NegativeInput = VehicleInputs.HookUp };
            });
        }

        [Fact]
        public void HookFindsTheLoadBelowAndTheDropOffCountsItWhenReleasedCompletingTheCraneObjective()
        {
            // A negative offset stops the rope short of the ground, at 10 - 1.8 = 8.2.
            CraneController crane = Crane(-1.8f, out BoxCollider ground);
            ConfigurableJoint rope = crane.GetComponent<ConfigurableJoint>();
            CraneHook hook = rope.connectedBody.GetComponent<CraneHook>();
            CranePickupObject crate = Make<CranePickupObject>("Crate", p =>
            {
                p.tag = "Load";
                // The crate is 1 high at y 0.5, so it rests on the ground's top face at y 0.
                p.transform.position = new Vector3(-1f, 0.5f, 0f);
                p.gameObject.AddComponent<Rigidbody>();
                p.gameObject.AddComponent<BoxCollider>();
                p.HookLocation = new GameObject("Eye").transform;
                p.HookLocation.SetParent(p.transform, false);
            });
            CraneDropOffPoint zone = Make<CraneDropOffPoint>("Drop-off", z => z.Tags.Add("Load"));
            // The drop-off zone starts inactive. The end of the test checks that it is inactive
            // after completion.
            zone.gameObject.SetActive(false);
            CraneObjective objective = Make<CraneObjective>(setup: o =>
            {
                o.DropOffPoint = zone;
                o.PickupObjects = new PickupObject[] { crate };
            });
            objective.SetObjectiveState(MissionObjectiveState.Active);

            // The rope stops 8.2 down (ground 10 below, offset -1.8); the joint hangs the hook there.
            Hold(VehicleInputs.HookDown, 1f);
            // At 0.2 a frame, the 50 frames of the hold are more than enough to reach 8.2. The
            // hook is then placed at the start minus the anchor, which puts it at y 1.8 above the
            // crate.
            hook.transform.position = crane.CablesStartLocation.position - rope.connectedAnchor;
            Engine.Frame(0.02f);
            Press(VehicleInputs.VehicleAction);
            Assert.True(hook.Hooked);
            Assert.Equal(PickupObject.StatePickup.Active, crate.PickupState);
            // Hooking moves the crate onto the hook's HookedMask layer, 10.
            Assert.Equal(10, crate.gameObject.layer);

            crate.transform.position = new Vector3(6f, 0.5f, 0f);
            zone.SendMessage("OnTriggerEnter", crate.GetComponent<Collider>());
            zone.SendMessage("OnTriggerStay", crate.GetComponent<Collider>());
            // A crate that enters and stays while still hooked does not complete the objective.
            Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);
            Press(VehicleInputs.VehicleAction);
            // Only a stay that arrives after the release counts the crate.
            zone.SendMessage("OnTriggerStay", crate.GetComponent<Collider>());

            Assert.False(hook.Hooked);
            Assert.Equal(MissionObjectiveState.Complete, objective.ObjectiveState);
            Assert.Equal(PickupObject.StatePickup.Complete, crate.PickupState);
            Assert.False(zone.gameObject.activeSelf);
        }

        [Fact]
        public void RopeRunsOutToTheGroundBelowPlusItsOffsetAndNoFurtherThanItsLength()
        {
            // A positive offset lets the rope run past the ground hit. Holding for 75 frames would
            // give 15, but the rope stops at 10 + 0.5 = 10.5.
            CraneController crane = Crane(0.5f, out BoxCollider ground);
            ConfigurableJoint rope = crane.GetComponent<ConfigurableJoint>();

            Hold(VehicleInputs.HookDown, 1.5f);
            Assert.Equal(10.5f, rope.connectedAnchor.y, 3);

            ground.transform.position = new Vector3(0f, 4f, 0f);
            // With the ground's top raised to y 4, the rope re-measures within one frame without
            // input: 6 + 0.5 = 6.5.
            Engine.Frame(0.02f);
            Assert.Equal(6.5f, rope.connectedAnchor.y, 3);

            ground.enabled = false;
            // With the ground collider disabled nothing is hit, so 6.5 + 50 × 0.2 would be 16.5.
            // The cap at MaxcableLength gives 12.
            Hold(VehicleInputs.HookDown, 1f);
            Assert.Equal(12f, rope.connectedAnchor.y, 3);
            // Hooking up for 100 frames takes off 20, and the rope length stops at 0.
            Hold(VehicleInputs.HookUp, 2f);
            Assert.Equal(0f, rope.connectedAnchor.y, 3);
        }

        /// <summary>A parking spot facing +z with four corner hitboxes and a 3 x 1 s countdown.</summary>
        private static ParkSpot ParkSpot()
        {
            return Make<ParkSpot>("Park spot", p =>
            {
                // The ParkTimer sits on the same object as the spot; the second parking test
                // fetches it with GetComponent.
                p.gameObject.AddComponent<ParkTimer>();
                // The hitboxes are front left, front right, back left and back right. The second
                // parking test uncovers index 2, back left.
                p.ParkHitBox = new[] { Make<ParkHitBox>("FL"), Make<ParkHitBox>("FR"), Make<ParkHitBox>("BL"), Make<ParkHitBox>("BR") };
                p.meshRenderer = new[] { Marker() };
                p.ParkingText = new GameObject("Park here");
            });
        }

        private static void Cover(ParkSpot spot, Collider car)
        {
            foreach (ParkHitBox hitBox in spot.ParkHitBox)
            {
                // Only the hitboxes receive the enter message. The spot itself gets its own stay
                // and exit messages from the tests.
                hitBox.SendMessage("OnTriggerEnter", car);
            }
        }

        private static Color SpotColor(ParkSpot spot)
        {
            // The color is read from the shared material's "_Color" property, which is where the
            // parking tests look for the spot's state.
            return spot.meshRenderer[0].sharedMaterial.GetColor("_Color");
        }

        [Fact]
        public void CarCoveringEveryHitboxFacingTheSpotStartsTheTimerAndParkingCompletesWhenItEnds()
        {
            ParkSpot spot = ParkSpot();
            BoxCollider car = Body("Car");
            spot.SetObjectiveState(MissionObjectiveState.Active);
            // Making the spot Active shows the prompt.
            Assert.True(spot.ParkingText.activeSelf);

            Cover(spot, car);
            // 29 frames of 0.1 s come to 2.9 s, just short of the 3 s countdown. The spot is
            // green, the prompt is hidden, and the objective is still Active.
            for (int i = 0; i < 29; i++)
            {
                spot.SendMessage("OnTriggerStay", car);
                Engine.Frame(0.1f);
            }
            Assert.Equal(MissionObjectiveState.Active, spot.ObjectiveState);
            Assert.Equal(Color.green, SpotColor(spot));
            Assert.False(spot.ParkingText.activeSelf);
            spot.SendMessage("OnTriggerStay", car);
            // The 30th frame reaches 3.0 s and completes the spot.
            Engine.Frame(0.1f);
            Assert.Equal(MissionObjectiveState.Complete, spot.ObjectiveState);
        }

        [Fact]
        public void UncoveredHitboxKeepsTheCountdownButFacingAwayStopsItAndLeavingShowsThePrompt()
        {
            ParkSpot spot = ParkSpot();
            ParkTimer timer = spot.GetComponent<ParkTimer>();
            BoxCollider car = Body("Car");
            spot.SetObjectiveState(MissionObjectiveState.Active);
            Cover(spot, car);
            spot.SendMessage("OnTriggerStay", car);
            // One stay with every hitbox covered starts the countdown.
            Engine.Frame(0.1f);

            spot.ParkHitBox[2].SendMessage("OnTriggerExit", car);
            spot.SendMessage("OnTriggerStay", car);
            // With one corner uncovered the spot turns yellow, yet the timer keeps counting.
            Assert.Equal(Color.yellow, SpotColor(spot));
            Assert.True(timer.isCounting);

            spot.ParkHitBox[2].SendMessage("OnTriggerEnter", car);
            // A 30° turn about y points the car away from the spot's +z facing. That is enough to
            // stop the timer even with all corners covered again.
            car.transform.eulerAngles = new Vector3(0f, 30f, 0f);
            spot.SendMessage("OnTriggerStay", car);
            Assert.False(timer.isCounting);

            spot.SendMessage("OnTriggerExit", car);
            // When the car leaves the spot, the spot turns red and the prompt returns.
            Assert.Equal(Color.red, SpotColor(spot));
            Assert.True(spot.ParkingText.activeSelf);
        }

        [Fact]
        public void ACarLeavingTheSpotStopsTheCountdown()
        {
            ParkSpot spot = ParkSpot();
            BoxCollider car = Body("Car");
            spot.SetObjectiveState(MissionObjectiveState.Active);
            Cover(spot, car);
            spot.SendMessage("OnTriggerStay", car);
            Engine.Run(1f, 0.1f);

            spot.SendMessage("OnTriggerExit", car);
            // Without the exit, 1 s plus these 3 s would pass the 3 s countdown. Because the car
            // left, the spot stays Active.
            Engine.Run(3f, 0.1f);
            Assert.Equal(MissionObjectiveState.Active, spot.ObjectiveState);
        }

        [Fact]
        public void StateShowPaintsTheSpotAndHidesThePromptOnceAVehicleIsInside()
        {
            var shown = new List<ShowState>();
            MeshRendererStateShow show = Make<MeshRendererStateShow>(setup: s =>
            {
                s.meshRenderer = new[] { Marker() };
                s.ParkingText = new GameObject("Park here");
            });
            show.OnShowStateChanged.AddListener(shown.Add);
            // The state calls go through the IBaseStateShow interface rather than the component
            // type.
            IBaseStateShow state = show;

            state.BadState();
            // The bad state writes yellow to the "_Color2" property.
            Assert.Equal(Color.yellow, show.meshRenderer[0].sharedMaterial.GetColor("_Color2"));
            state.GoodState();
            state.NoneState();
            // After a good state followed by a none state, "_Color" reads red and the prompt stays
            // hidden.
            Assert.Equal(Color.red, show.meshRenderer[0].sharedMaterial.GetColor("_Color"));
            Assert.False(show.ParkingText.activeSelf);
            // Each state call raises OnShowStateChanged once, in the order the calls were made.
            Assert.Equal(new[] { ShowState.Bad, ShowState.Good, ShowState.None }, shown);
        }

        [Fact]
        public void DropOffCountsEachReleasedLoadOnceForgetsLoadsThatLeaveAndCountsThemAgainAfterAReset()
        {
            var attach = new GameObject("Truck bed").transform;
            int completions = 0;
            CraneDropOffPoint zone = Make<CraneDropOffPoint>(setup: z =>
            {
                // Two distinct loads must be counted before the zone completes.
                z.totalObjects = 2;
                z.Tags.Add("Load");
                z.AttachTransform = attach;
            });
            zone.OnObjectiveCompleted.AddListener(() => completions++);
            PickupObject first = Load("First"), second = Load("Second");

            // A load that is still Active, that is, held, is not counted while it stays in the
            // zone.
            first.PickupState = PickupObject.StatePickup.Active;
            Stay(zone, first);
            first.PickupState = PickupObject.StatePickup.Inactive;
            Stay(zone, first);
            // Once released, the same load is counted only once, however many stays arrive.
            Stay(zone, first);
            // An untagged collider is ignored because only "Load" is in Tags.
            zone.SendMessage("OnTriggerStay", Body("Untagged").GetComponent<Collider>());
            Assert.Equal(0, completions);

            zone.SendMessage("OnTriggerExit", first.GetComponentInChildren<BoxCollider>());
            // Leaving the zone forgets the load and marks its placement Bad. The second load alone
            // then brings the count back to one.
            Assert.Equal(PickupObject.StatePlacement.Bad, first.PlacementState);
            Stay(zone, second);
            Assert.Equal(0, completions);

            Stay(zone, first);
            // The first load counted again brings the total to two. Completion hides the zone,
            // marks the loads Complete, and attaches them kinematically under AttachTransform.
            Assert.Equal(1, completions);
            Assert.False(zone.gameObject.activeSelf);
            Assert.Equal(PickupObject.StatePickup.Complete, second.PickupState);
            Assert.Same(attach, first.transform.parent);
            Assert.True(first.Rigidbody.isKinematic);

            // A reset frees the loads, so the zone, shown again, counts them and completes again.
            zone.PickupsReset();
            // The zone is reactivated by hand here before the loads stay again.
            zone.gameObject.SetActive(true);
            Stay(zone, first);
            Stay(zone, second);
            Assert.Equal(2, completions);
        }

        [Fact]
        public void PickupLetsGoOnlyOfTheObjectItHoldsWhenThatObjectLeaves()
        {
            var hold = new GameObject("Hold").transform;
            Pickup pickup = Make<Pickup>(setup: p => Set(p, "_parentWhenPickup", hold));
            BoxCollider wall = Body("Wall"), crate = Body("Crate");

            // An exit from an object the pickup is not holding is ignored, even before anything is
            // held.
            pickup.SendMessage("OnCollisionExit", new Collision(wall, Vector3.zero));
            pickup.SendMessage("OnCollisionEnter", new Collision(crate, Vector3.zero));
            pickup.SendMessage("OnCollisionExit", new Collision(wall, Vector3.zero));
            // Entering makes the pickup parent the crate under its configured hold transform. A
            // later exit from the wall leaves the crate where it is.
            Assert.Same(hold, crate.transform.parent);
            pickup.SendMessage("OnCollisionExit", new Collision(crate, Vector3.zero));
            // Only the held object's own exit releases it, leaving it with no parent.
            Assert.Null(crate.transform.parent);
        }

        [Fact]
        public void HitBoxFiltersByTagListOrLayerAndReportsOnlyTheCheckedPhases()
        {
            var seen = new List<string>();
            HitBox byTags = Make<HitBox>("By tags", h =>
            {
                // This hitbox accepts either tag, "Car" or "Trailer". Its default phase setting
                // reports enter and exit but not stay.
                Set(h, "_checkingMode", CheckingMode.MultipleTags);
                Set(h, "_tags", new[] { "Car", "Trailer" });
            });
            HitBox byLayer = Make<HitBox>("By layer", h =>
            {
                Set(h, "_checkingMode", CheckingMode.Layer);
                // This hitbox accepts only layer 8 and reports enter and stay but not exit.
                Set(h, "_layer", (LayerMask)(1 << 8));
                Set(h, "_triggerStateChecking", TriggerState.EnterStay);
            });
            byTags.OnHitboxStateChanged.AddListener((s, t) => seen.Add("tags " + s + " " + t));
            byLayer.OnHitboxStateChanged.AddListener((s, t) => seen.Add("layer " + s + " " + t));

            foreach (string message in new[] { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit" })
            {
                // Each phase uses new bodies: one accepted and one rejected for each hitbox.
                // "Player" fails the tag list, and layer 9 fails the mask.
                byTags.SendMessage(message, Body("Trailer"));
                byTags.SendMessage(message, Body("Player"));
                byLayer.SendMessage(message, Body("Player", 8));
                byLayer.SendMessage(message, Body("Car", 9));
            }

            // For each phase the tag hitbox is sent first, which fixes the order. The exit reports
            // state None.
            Assert.Equal(new[] { "tags Trigger Enter", "layer Trigger Enter", "layer Trigger Stay", "tags None Exit" }, seen);
        }

        [Fact]
        public void CheckHitboxesCountsUpOnEnterAndDownOnExit()
        {
            HitBox front = Make<HitBox>("Front"), back = Make<HitBox>("Back");
            CheckHitboxes check = Make<CheckHitboxes>(setup: c => c.HitBoxes = new[] { front, back });
            BoxCollider player = Body("Player");

            front.SendMessage("OnTriggerEnter", player);
            back.SendMessage("OnTriggerEnter", player);
            // A stay changes nothing, so two enters and one exit leave the counter at 1.
            back.SendMessage("OnTriggerStay", player);
            front.SendMessage("OnTriggerExit", player);
            Assert.Equal(1, check.Counter);

            check.enabled = false;
            back.SendMessage("OnTriggerExit", player);
            // While disabled, the checker ignores hitbox exits and keeps its count.
            Assert.Equal(1, check.Counter);
        }

        [Fact]
        public void PalletReportsPlacedConnectedAndRemovedWithItsIdOnTheBus()
        {
            var heard = new List<string>();
            var listener = new GameObject("Mission").AddComponent<EventController>();
            // Listeners are registered by event type on the EventController bus. Each listener
            // records the pallet id carried by the event.
            listener.AddListener<PalletePlacedEvent>(e => heard.Add("placed " + e.ID));
            listener.AddListener<PalleteConnectedEvent>(e => heard.Add("connected " + e.ID));
            listener.AddListener<PalleteRemovedEvent>(e => heard.Add("removed " + e.ID));
            ForkliftPallete pallet = Pallet(7, new Vector3(0f, 1f, 0f));
            // Pallet 8 lies 1 below pallet 7, which is the stacked arrangement the connection
            // check accepts.
            ForkliftPallete below = Pallet(8, Vector3.zero);
            var events = pallet.gameObject.AddComponent<ForkliftPalleteEvents>();
            // The pallet's own events are relayed to the bus through ForkliftPalleteEvents.
            pallet.PalletePlaced.AddListener(events.OnPalletePlaced);
            pallet.PalleteConnected.AddListener(events.OnPalleteConnected);
            pallet.PalleteRemoved.AddListener(events.OnPalleteRemoved);
            Engine.Frame(0.02f);

            pallet.SendMessage("OnTriggerEnter", Body("DropoffCarton"));
            pallet.SendMessage("OnTriggerEnter", Body("PalleteFork"));
            pallet.SendMessage("OnTriggerEnter", below.GetComponent<BoxCollider>());
            pallet.SendMessage("OnTriggerExit", Body("DropoffCarton"));
            Engine.Frame(0.02f);

            // The three bus events arrive in this order, each carrying pallet 7's id.
            Assert.Equal(new[] { "placed 7", "connected 7", "removed 7" }, heard);
            Assert.Equal(Color.yellow, pallet.markerMesh.material.GetColor("_Color"));
        }

        [Fact]
        public void ForkAnimationEventsReachTheBusAndTheTestConsoleMovesTheForkOnlyWhenRaisingIsOn()
        {
            var fork = Make<LoaderAnimations>(setup: l =>
            {
                l.gameObject.AddComponent<Animator>();
                var mixer = new AnimationMixer();
                mixer.SetAnimationClip(new AnimationClip());
                Set(l, "_mixers", new[] { mixer });
            });
            TestEvents console = Make<TestEvents>(setup: t => t.ListenEvents = true);
            var heard = new List<string>();
            var listener = new GameObject("Listener").AddComponent<EventController>();
            listener.AddListener<ForkLiftAtBeginEvent>(e => heard.Add(e.AnimationName + " " + e.State));
            listener.AddListener<ForkLiftAtEndEvent>(e => heard.Add(e.AnimationName + " " + e.State));
            ForkLiftEvents animationEvents = Make<ForkLiftEvents>();
            Engine.Frame(0.02f);

            // The animation events reach the bus with the "ForkLift" name, and the state is
            // printed as 1 for the end and 0 for the beginning.
            animationEvents.ForkIsAtEnd();
            animationEvents.ForkIsAtBegin();
            Assert.Equal(new[] { "ForkLift 1", "ForkLift 0" }, heard);

            console.ForkLiftUp();
            Engine.Run(0.5f);
            // With raising off, the mixer's first input weight stays at 0 after 0.5 s.
            Assert.Equal(0f, fork.Mixers[0].Playable.GetInputWeight(0));
            console.RaiseEvents = true;
            console.ForkLiftUp();
            Engine.Run(0.5f);
            // With raising on, the same 0.5 s brings the weight to 0.25.
            Assert.Equal(0.25f, fork.Mixers[0].Playable.GetInputWeight(0), 3);
        }

        [Fact]
        public void PalletOnTheForkIsPlacedWhenTheForkLeavesAndOnlyStackedPalletsConnect()
        {
            var placed = new List<int>();
            var connected = new List<int>();
            ForkliftPallete pallet = Pallet(4, Vector3.zero);
            // Pallet 5 is 2 to the side, and pallet 6 sits 0.8 straight up. Only the one above
            // counts as stacked.
            ForkliftPallete beside = Pallet(5, new Vector3(2f, 0.2f, 0f));
            ForkliftPallete above = Pallet(6, new Vector3(0f, 0.8f, 0f));
            pallet.PalletePlaced.AddListener(placed.Add);
            pallet.PalleteConnected.AddListener(connected.Add);
            pallet.PalleteDisconnected.AddListener(id => connected.Remove(id));
            Engine.Frame(0.02f);

            pallet.SendMessage("OnTriggerEnter", Body("PalleteFork"));
            pallet.SendMessage("OnTriggerEnter", Body("DropoffCarton"));
            Engine.Frame(0.02f);
            // A pallet is not placed while the fork is still in it, even though it is over its
            // carton drop-off. The marker is already green.
            Assert.Empty(placed);
            Assert.Equal(Color.green, pallet.markerMesh.material.GetColor("_Color"));
            pallet.SendMessage("OnTriggerExit", Body("PalleteFork"));
            // The fork leaving while the pallet is over the drop-off places it, and the listener
            // receives pallet 4's own id.
            Assert.Equal(new[] { 4 }, placed);

            pallet.SendMessage("OnTriggerEnter", beside.GetComponent<BoxCollider>());
            pallet.SendMessage("OnTriggerEnter", above.GetComponent<BoxCollider>());
            Assert.Equal(new[] { 4 }, connected);
            pallet.SendMessage("OnTriggerExit", above.GetComponent<BoxCollider>());
            // Disconnecting raises PalleteDisconnected with the same id, so the list empties.
            Assert.Empty(connected);
        }

        /// <summary>A carton pallet with its marker and its bounds child (half height 0.5), as the prefab holds them.</summary>
        private static ForkliftPallete Pallet(int id, Vector3 position)
        {
            return Make<ForkliftPallete>("Pallet " + id, p =>
            {
                p.ID = id;
                p.transform.position = position;
                p.palleteTag = PalleteTypes.PalleteCarton;
                p.dropoffTag = PalleteDropoff.DropoffCarton;
                p.markerMesh = Marker();
                // The bounds child is separate from the root collider added next. GetComponent on
                // the root, used when one pallet is sent to another, returns the root's own
                // BoxCollider.
                p.boundsCollider = Body("Bounds", 0, p.transform);
                p.gameObject.AddComponent<BoxCollider>();
            });
        }
    }
}
