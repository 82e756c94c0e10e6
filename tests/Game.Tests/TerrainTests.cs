/*
 * Terrain-editing tools are checked by the heightmap samples they change. A bucket, blade or stamp
 * lowers or raises each sample under its shape every frame, by 0.004 of full height at full weight
 * in one 0.02 s frame. The sand moved goes into a bucket, a truck or a zone's progress. Triggers
 * and collisions are delivered with SendMessage, so each test decides when a tool enters or leaves
 * a target. Expected values come from counting frames: n digging frames leave a sample at 0.5 −
 * 0.004 n, and 16 samples move 0.064 sand a frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The objective terrain is 32 x 10 x 32 units over a 33-sample heightmap (one sample per unit),
    /// half high, with a ground collider at its surface (y 5). Buckets and blades stamp a 4 x 4 shape.
    /// </summary>
    public class TerrainTests : VehicleTest
    {
        /// <summary>
        /// One 0.02 s frame; every expected height and sand amount below counts frames of this
        /// length.
        /// </summary>
        private const float Frame = 0.02f;

        private static Terrain ObjectiveTerrain()
        {
            var go = new GameObject("Terrain");
            // Inactive while the data, tag and collider are set, so its components start on a
            // finished terrain.
            go.SetActive(false);
            go.tag = "TerrainObjective";
            Terrain terrain = go.AddComponent<Terrain>();
            terrain.terrainData = new TerrainData { heightmapResolution = 33, size = new Vector3(32f, 10f, 32f) };
            var heights = new float[33, 33];
            for (int y = 0; y < 33; y++)
            {
                for (int x = 0; x < 33; x++)
                {
                    heights[y, x] = 0.5f;
                }
            }
            terrain.terrainData.SetHeights(0, 0, heights);
            var ground = go.AddComponent<BoxCollider>();
            ground.center = new Vector3(16f, 2.5f, 16f);
            ground.size = new Vector3(32f, 5f, 32f);
            // When the terrain is disabled, TerrainReset puts back the heights it started with,
            // even ones that were set directly.
            go.AddComponent<TerrainReset>();
            go.SetActive(true);
            return terrain;
        }

        private static float HeightAt(Terrain terrain, int x, int z)
        {
            // GetHeights takes x, then z, and returns a normalized value: 0.5 here means 5 units.
            return terrain.terrainData.GetHeights(x, z, 1, 1)[0, 0];
        }

        /// <summary>A square shape of full weight, 4 x 4 by default, as the editor bakes it into the component.</summary>
        private static void Shape(GameObject go, int size = 4)
        {
            // Weights are stored row by row in one array of size × size entries, where 1 is full
            // weight.
            var baked = go.AddComponent<BakedAlphaArray>();
            baked.texRes = size;
            baked.alphaShapeFlat = new float[size * size];
            for (int i = 0; i < size * size; i++)
            {
                baked.alphaShapeFlat[i] = 1f;
            }
        }

        /// <summary>
        /// A bucket at the pivot of an arm whose x angle opens and closes it. On a vehicle,
        /// AntiBucketCheat enables it; alone, it is enabled as AntiBucketCheat does while the bucket
        /// moves.
        /// </summary>
        private static ExcavatorTerrainModifier Bucket(ExcavatorTerrainModifier.BucketType type, float armAngle, Vector3 position, float maxSand = 0.3f, Transform vehicle = null)
        {
            var arm = new GameObject("Arm");
            // With a null vehicle the arm stands at the scene root.
            arm.transform.SetParent(vehicle, false);
            arm.transform.position = position;
            // The arm's x angle decides the bucket's mode: for an excavator, 10 digs and 330
            // pours.
            arm.transform.localEulerAngles = new Vector3(armAngle, 0f, 0f);
            var go = new GameObject("Bucket");
            // Inactive until set up, so the modifier starts with its type, limit and sand mesh
            // already in place.
            go.SetActive(false);
            go.tag = "Bucket";
            go.transform.SetParent(arm.transform, false);
            Shape(go);
            // This collider is what targets receive in OnTriggerEnter and OnTriggerExit.
            go.AddComponent<BoxCollider>().size = new Vector3(1f, 0.5f, 1f);
            var bucket = go.AddComponent<ExcavatorTerrainModifier>();
            bucket.myBucketType = type;
            bucket.maxSand = maxSand;
            // SandMesh's z scale shows the load, reaching 1 at maxSand, and the mesh is hidden
            // when the bucket is empty.
            bucket.SandMesh = new GameObject("Sand").transform;
            bucket.SandMesh.SetParent(go.transform, false);
            // A bucket on its own is enabled at once; on a vehicle it starts disabled and waits
            // for AntiBucketCheat.
            bucket.SetEnabledState(vehicle == null);
            go.SetActive(true);
            return bucket;
        }

        private static void SetArm(ExcavatorTerrainModifier bucket, float angle)
        {
            // Turns the arm, which is the bucket's parent, not the bucket itself.
            bucket.transform.parent.localEulerAngles = new Vector3(angle, 0f, 0f);
        }

        [Fact]
        public void ExcavatorDigsTheObjectiveTerrainAndLoadsTheTruckUntilTheObjectiveCompletes()
        {
            PlayerPrefs.SetInt("Arcade", 1);
            Terrain terrain = ObjectiveTerrain();
            LoaderObjective objective = Make<LoaderObjective>();
            // The slider sits on the DumpCementUIEvents object and must read 1 once the truck is
            // full.
            Slider progress = Make<DumpCementUIEvents>("Progress", u => u.gameObject.AddComponent<Slider>()).GetComponent<Slider>();
            DumpTarget truck = Make<DumpTarget>("Truck", t =>
            {
                t.tag = "Bucket";
                t.transform.position = new Vector3(16f, 6f, 28f);
                var trigger = t.gameObject.AddComponent<BoxCollider>();
                trigger.isTrigger = true;
                trigger.size = new Vector3(3f, 2f, 3f);
                // Five units, which is two bucket loads of 2.5.
                t.TargetSandAmount = 5f;
                t.SandMesh = new GameObject("Load").transform;
                t.markerMesh = new GameObject("Marker").AddComponent<MeshRenderer>();
                t.markerMesh.sharedMaterial = new Material();
                var events = t.gameObject.AddComponent<DumpEvents>();
                t.OnDumpingSand.AddListener(events.OnDumpingSand);
                // Filling the truck completes the objective.
                t.OnDumpTargetReached.AddListener(objective.Complete);
            });
            ExcavatorTerrainModifier bucket = null;
            Vehicle<ExcavatorController>(VehicleType.Excavator, VehicleControlType.Opperatable, c =>
            {
                var animations = c.gameObject.AddComponent<VehicleAnimations>();
                Set(animations, "_playDatas", new[] { new AnimatorPlayData() });
                c.Bucket = new AnimationInputData { Speed = 10f, PositiveInput = VehicleInputs.ScoopUp, NegativeInput = VehicleInputs.ScoopDown };
                // Starts open at x 40, beyond the terrain's 32 units, so nothing is dug before the
                // arm reaches the dig site.
                bucket = Bucket(ExcavatorTerrainModifier.BucketType.Excavator, 330f, new Vector3(40f, 6f, 16f), 2.5f, c.transform);
                c.gameObject.AddComponent<AntiBucketCheat>();
            });
            objective.SetObjectiveState(MissionObjectiveState.Active);

            // Two full buckets of 2.5 fill the truck's 5 exactly: only the second completes it.
            for (int load = 1; load <= 2; load++)
            {
                // Scooping closes the bucket (the animation turns its bone) over the dig site.
                CrossPlatformInputManager.SetButtonUp(VehicleInputs.ScoopDown.ToString());
                // ScoopDown is still pressed from the previous load's pour, so it is released
                // before ScoopUp is pressed.
                CrossPlatformInputManager.SetButtonDown(VehicleInputs.ScoopUp.ToString());
                Engine.Frame(Frame);
                SetArm(bucket, 10f);
                // Moved over the terrain's centre, where it digs.
                bucket.transform.parent.position = new Vector3(16f, 6f, 16f);
                // 40 frames × 0.064 = 2.56, so the 2.5 limit is reached only in the last frame:
                // every frame digs, lowering the site by 0.16 per load.
                Engine.Run(40 * Frame, Frame);
                CrossPlatformInputManager.SetButtonUp(VehicleInputs.ScoopUp.ToString());
                // A z scale of 1 means the bucket holds maxSand.
                Assert.Equal(1f, bucket.SandMesh.localScale.z, 4);

                // Above the truck's trigger box; the ground under it must stay untouched.
                bucket.transform.parent.position = new Vector3(16f, 8f, 28f);
                truck.SendMessage("OnTriggerEnter", bucket.GetComponent<Collider>());
                CrossPlatformInputManager.SetButtonDown(VehicleInputs.ScoopDown.ToString());
                Engine.Frame(Frame);
                SetArm(bucket, 330f);
                // Opened at 330 inside the truck: 15 frames pour the load into it.
                Engine.Run(15 * Frame, Frame);
                truck.SendMessage("OnTriggerExit", bucket.GetComponent<Collider>());
                Assert.Equal(load == 2 ? MissionObjectiveState.Complete : MissionObjectiveState.Active, objective.ObjectiveState);
            }

            Assert.Equal(1f, progress.value);
            // Both loads were emptied, so the sand mesh is hidden.
            Assert.False(bucket.SandMesh.gameObject.activeSelf);
            // 80 digging frames × 0.004 = 0.32 below the starting 0.5.
            Assert.Equal(0.18f, HeightAt(terrain, 16, 16), 4);
            // Nothing was poured onto the ground under the truck.
            Assert.Equal(0.5f, HeightAt(terrain, 16, 28), 4);
        }

        [Fact]
        public void BulldozerFlattensTheZoneUntilTheObjectiveCompletesAndTheBonusCountsTheMarkedHits()
        {
            Terrain terrain = ObjectiveTerrain();
            BulldozerObjective objective = Make<BulldozerObjective>();
            var marked = new GameObject("Destroyables").transform;
            GameObject cone = new GameObject("Cone"), barrel = new GameObject("Barrel");
            cone.transform.SetParent(marked, false);
            barrel.transform.SetParent(marked, false);
            // The bonus watches the children of this root, the cone and the barrel.
            BonusObjective bonus = Make<BonusObjective>("Bonus", b => b.gameObject.AddComponent<BulldozerBonus>().DestroyablesRoot = marked);
            FlattenTarget zone = Zone(0.2f);
            zone.OnDumpTargetReached.AddListener(objective.Complete);
            var bulldozer = new GameObject("Bulldozer");
            bulldozer.tag = "Player";
            BulldozerTerrainModifier blade = Blade(new Vector3(16f, 6f, 16f));
            // Keeps its world position (16, 6, 16) while it becomes part of the Player-tagged
            // bulldozer.
            blade.transform.SetParent(bulldozer.transform, true);
            objective.SetObjectiveState(MissionObjectiveState.Active);
            bonus.SetObjectiveState(MissionObjectiveState.Active);
            Engine.Frame(Frame);

            zone.SendMessage("OnTriggerEnter", blade.GetComponent<Collider>());
            // Three frames move 3 × 0.064 = 0.192, just short of the 0.2 target.
            Engine.Run(3 * Frame, Frame);
            Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);
            // The fourth frame brings the total to 0.256.
            Engine.Frame(Frame);
            Assert.Equal(MissionObjectiveState.Complete, objective.ObjectiveState);
            // 4 frames × 0.004 = 0.016 below 0.5.
            Assert.Equal(0.484f, HeightAt(terrain, 16, 16), 4);

            Collider body = bulldozer.AddComponent<BoxCollider>();
            // Hits from the bulldozer's own collider count for the bonus.
            cone.SendMessage("OnCollisionEnter", new Collision(body, Vector3.forward));
            barrel.SendMessage("OnCollisionEnter", new Collision(body, Vector3.forward));
            Engine.Frame(Frame);
            // Count is how many are left to hit: both were hit, so it is 0 and the bonus is
            // complete.
            Assert.Equal(0, bonus.GetComponent<BulldozerBonus>().Count);
            Assert.Equal(MissionObjectiveState.Complete, bonus.ObjectiveState);
            // Objects that were hit are destroyed by the end of the frame.
            Assert.True(cone == null && barrel == null);
        }

        [Fact]
        public void ClosedBucketStopsDiggingWhenFullAndOpenBucketPoursItAllBack()
        {
            Terrain terrain = ObjectiveTerrain();
            ExcavatorTerrainModifier bucket = Bucket(ExcavatorTerrainModifier.BucketType.Excavator, 10f, new Vector3(16f, 6f, 16f));

            // 16 cells x 0.2 x 0.02 = 0.064 sand a frame: full (0.3) in the fifth frame.
            Engine.Run(10 * Frame, Frame);
            // Five digging frames × 0.004: digging stops once the bucket is full.
            Assert.Equal(0.48f, HeightAt(terrain, 16, 16), 4);
            // Column 18 lies outside the stamp, which spans columns 14 to 17 around 16.
            Assert.Equal(0.5f, HeightAt(terrain, 18, 16), 4);
            Assert.Equal(1f, bucket.SandMesh.localScale.z, 4);

            // 330 opens the bucket over the same spot.
            SetArm(bucket, 330f);
            Engine.Run(10 * Frame, Frame);
            // Ten frames are enough to pour back all five frames' worth, and no more goes back
            // than was taken.
            Assert.Equal(0.5f, HeightAt(terrain, 16, 16), 4);
            Assert.False(bucket.SandMesh.gameObject.activeSelf);
        }

        [Fact]
        public void BucketOpenedInTheTruckPoursIntoItWithoutDigging()
        {
            Terrain terrain = ObjectiveTerrain();
            // With maxSand 1, two digging frames (0.128) don't fill the bucket.
            ExcavatorTerrainModifier bucket = Bucket(ExcavatorTerrainModifier.BucketType.Excavator, 10f, new Vector3(16f, 6f, 16f), 1f);
            DumpTarget truck = Make<DumpTarget>("Truck", t =>
            {
                t.tag = "Bucket";
                t.SandMesh = new GameObject("Load").transform;
                t.markerMesh = new GameObject("Marker").AddComponent<MeshRenderer>();
            });
            Engine.Run(2 * Frame, Frame);

            bucket.transform.parent.position = new Vector3(16f, 6f, 28f);
            // Told it is inside the truck before it opens, so the pour goes into the truck.
            truck.SendMessage("OnTriggerEnter", bucket.GetComponent<Collider>());
            SetArm(bucket, 330f);
            Engine.Run(3 * Frame, Frame);
            // No sand reaches the terrain under the truck.
            Assert.Equal(0.5f, HeightAt(terrain, 16, 28), 4);
            // All the sand has left the bucket.
            Assert.False(bucket.SandMesh.gameObject.activeSelf);
        }

        [Fact]
        public void StampNearerAnEdgeThanHalfItsSizeIsSkipped()
        {
            Terrain terrain = ObjectiveTerrain();
            var go = new GameObject("Stamp");
            go.SetActive(false);
            // At x 3 an 8 × 8 shape would start at column 3 − 4 = −1, outside the heightmap.
            go.transform.position = new Vector3(3f, 6f, 16f);
            Shape(go, 8);
            go.AddComponent<TerrainModifier>().SetEnabledState(true);
            go.SetActive(true);

            // The engine logs what a frame throws; nothing may be logged.
            Assert.Equal("", ErrorsOf(() => Engine.Frame(Frame)));
            // The stamp was skipped entirely.
            Assert.Equal(0.5f, HeightAt(terrain, 3, 16), 4);
        }

        [Fact]
        public void ClosedBucketDigsOnlyWhenCloserToTheGroundThanTheTerrainIsHigh()
        {
            Terrain terrain = ObjectiveTerrain();
            // At y 10.5 it is 5.5 above the y 5 surface, more than the terrain's 5-unit height, so
            // it doesn't dig.
            ExcavatorTerrainModifier bucket = Bucket(ExcavatorTerrainModifier.BucketType.Excavator, 10f, new Vector3(16f, 10.5f, 16f));

            Engine.Run(3 * Frame, Frame);
            Assert.Equal(0.5f, HeightAt(terrain, 16, 16), 4);

            // At y 9 it is 4 above the surface, within 5, so one frame lowers the sample by 0.004.
            bucket.transform.parent.position = new Vector3(16f, 9f, 16f);
            Engine.Frame(Frame);
            Assert.Equal(0.496f, HeightAt(terrain, 16, 16), 4);
        }

        [Fact]
        public void LoaderBucketPoursOnlyBetweenFiftyAndNinetyDegrees()
        {
            Terrain terrain = ObjectiveTerrain();
            // At 300, outside 50 to 90, the loader bucket digs.
            ExcavatorTerrainModifier bucket = Bucket(ExcavatorTerrainModifier.BucketType.Loader, 300f, new Vector3(16f, 6f, 16f), 1f);

            Engine.Run(2 * Frame, Frame);
            // Two digging frames: 0.5 − 0.008.
            Assert.Equal(0.492f, HeightAt(terrain, 16, 16), 4);

            SetArm(bucket, 70f);
            Engine.Frame(Frame);
            // At 70 it pours one frame's worth back.
            Assert.Equal(0.496f, HeightAt(terrain, 16, 16), 4);

            SetArm(bucket, 30f);
            Engine.Frame(Frame);
            // At 30, below 50, it digs again.
            Assert.Equal(0.492f, HeightAt(terrain, 16, 16), 4);
        }

        [Fact]
        public void StampTakesItsWeightsFromTheBrushAlphaFollowsTheSlidersAndSkipsEdgeAndDisabledState()
        {
            Terrain terrain = ObjectiveTerrain();
            var horizontal = new GameObject("H").AddComponent<Slider>();
            var vertical = new GameObject("V").AddComponent<Slider>();
            horizontal.maxValue = vertical.maxValue = 32f;
            var brush = new Texture2D(2, 2);
            // Only brush column 1 is set white; stretched to 4, the weights rise from 0 to 1
            // across the stamp.
            brush.SetPixel(1, 0, Color.white);
            brush.SetPixel(1, 1, Color.white);
            var go = new GameObject("Stamp");
            go.SetActive(false);
            // Its sliders place the stamp: horizontal sets x and vertical sets z.
            var sliders = go.AddComponent<TestTerrainDeforamtion>();
            sliders.horizSlider = horizontal;
            sliders.vertSlider = vertical;
            var baked = go.AddComponent<BakedAlphaArray>();
            baked.texRes = 4;
            baked.arraySetup = go.AddComponent<TextureToAlphaArray>();
            baked.arraySetup.tex = brush;
            // The editor bakes the brush into the component.
            baked.alphaShapeFlat = baked.arraySetup.ConvertTextureArray(baked.texRes);
            TerrainModifier stamp = go.AddComponent<TerrainModifier>();
            stamp.SetEnabledState(true);
            go.SetActive(true);
            Assert.Equal(2, brush.width);

            // Brush columns 0, 1/3, 2/3 and 1 weigh terrain rows 18 to 21 under the stamp at (8, 20).
            horizontal.value = 8f;
            vertical.value = 20f;
            Engine.Frame(Frame);
            // Row 18 has weight 0 and is untouched.
            Assert.Equal(0.5f, HeightAt(terrain, 8, 18), 4);
            // Row 20 has weight 2/3, so it loses 2/3 of 0.004.
            Assert.Equal(0.5f - 0.004f * 2f / 3f, HeightAt(terrain, 8, 20), 4);
            Assert.Equal(0.496f, HeightAt(terrain, 8, 21), 4);

            // At x 1 the 4-wide stamp would start at column −1, so this frame is skipped.
            horizontal.value = 1f;
            Engine.Frame(Frame);
            // Disabled, so the move to x 20 changes nothing.
            stamp.ToggleEnabledState();
            horizontal.value = 20f;
            Engine.Frame(Frame);
            Assert.Equal(0.5f, HeightAt(terrain, 1, 21), 4);
            Assert.Equal(0.5f, HeightAt(terrain, 20, 21), 4);
            // Row 21 under x 8 keeps only its single full frame from before the stamp moved away.
            Assert.Equal(0.496f, HeightAt(terrain, 8, 21), 4);
        }

        [Fact]
        public void EditsAreUndoneWhenTheModifierGoesAndWhenTheTerrainIsDisabled()
        {
            Terrain terrain = ObjectiveTerrain();
            ExcavatorTerrainModifier bucket = Bucket(ExcavatorTerrainModifier.BucketType.Excavator, 10f, new Vector3(16f, 6f, 16f));
            Engine.Run(2 * Frame, Frame);

            // Destroying the modifier puts back the samples it changed.
            Object.Destroy(bucket.gameObject);
            Engine.Frame(Frame);
            Assert.Equal(0.5f, HeightAt(terrain, 16, 16), 4);

            // Set directly, not by a modifier.
            terrain.terrainData.SetHeights(3, 3, new float[,] { { 0.9f } });
            terrain.gameObject.SetActive(false);
            // Checked with no frame in between: disabling the terrain restores its starting
            // heights at once, this direct edit included.
            Assert.Equal(0.5f, HeightAt(terrain, 3, 3), 4);
        }
        /// <summary>A bulldozer blade, enabled as the prefab holds it, over the middle of the terrain.</summary>
        private static BulldozerTerrainModifier Blade(Vector3 position)
        {
            var go = new GameObject("Blade");
            go.SetActive(false);
            go.tag = "Blade";
            go.transform.position = position;
            Shape(go);
            go.AddComponent<BoxCollider>();
            var blade = go.AddComponent<BulldozerTerrainModifier>();
            // Enabled as the prefab holds it; it still digs only while inside a zone.
            blade.SetEnabledState(true);
            go.SetActive(true);
            return blade;
        }

        private static FlattenTarget Zone(float target)
        {
            return Make<FlattenTarget>("Flatten zone", z =>
            {
                z.tag = "Blade";
                // The sand the blade must move inside the zone; progress is measured against it.
                z.TargetSandAmount = target;
            });
        }

        [Fact]
        public void BladeDigsAndCreditsOnlyInsideTheZoneWhichIsReachedOnce()
        {
            Terrain terrain = ObjectiveTerrain();
            BulldozerTerrainModifier blade = Blade(new Vector3(16f, 6f, 16f));
            FlattenTarget zone = Zone(0.1f);
            int reached = 0;
            float progress = 0f;
            zone.OnDumpTargetReached.AddListener(() => reached++);
            zone.OnDumpingSand.AddListener(p => progress = p);

            // Outside a zone the blade leaves the terrain alone.
            Engine.Run(2 * Frame, Frame);
            Assert.Equal(0.5f, HeightAt(terrain, 16, 16), 4);

            zone.SendMessage("OnTriggerEnter", blade.GetComponent<Collider>());
            Engine.Run(3 * Frame, Frame);
            // Three frames × 0.004 below 0.5.
            Assert.Equal(0.488f, HeightAt(terrain, 16, 16), 4);
            // Progress is sand over target and isn't clamped: 3 × 0.064 = 0.192 over 0.1 gives
            // 1.92.
            Assert.Equal(1.92f, progress, 3);
            // The target was passed in the second frame and stayed passed in the third, yet the
            // event fired only once.
            Assert.Equal(1, reached);

            zone.SendMessage("OnTriggerExit", blade.GetComponent<Collider>());
            Engine.Run(2 * Frame, Frame);
            // After the blade leaves the zone, the height stays at 0.488.
            Assert.Equal(0.488f, HeightAt(terrain, 16, 16), 4);
        }

        [Fact]
        public void BonusCountsEachMarkedObjectOnceAndOnlyWhenThePlayerHitsIt()
        {
            var hud = new GameObject("HUD");
            // The counter is placed under the AUX child of the HUD-tagged object.
            hud.tag = "HUD";
            new GameObject("AUX").transform.SetParent(hud.transform, false);
            var counter = new GameObject("Counter");
            // In the counter prefab, TextDisplayReferencer points at the text the bonus writes to.
            counter.AddComponent<TextDisplayReferencer>().TextDisplay = counter.AddComponent<Text>();
            var root = new GameObject("Destroyables").transform;
            GameObject cone = new GameObject("Cone"), barrel = new GameObject("Barrel");
            cone.transform.SetParent(root, false);
            barrel.transform.SetParent(root, false);
            int finished = 0;
            BulldozerBonus bonus = Make<BulldozerBonus>(setup: b =>
            {
                b.DestroyablesRoot = root;
                b.UIPrefab = counter;
            });
            bonus.FinishHandler += () => finished++;
            Engine.Frame(Frame);
            Text shown = hud.transform.FindChild("AUX").GetComponentInChildren<Text>();
            // Remaining, then total: both marked objects are still there.
            Assert.Equal("2/2", shown.text);

            var player = new GameObject("Bulldozer").AddComponent<BoxCollider>();
            player.tag = "Player";
            // A hit from an object not tagged Player doesn't count.
            cone.SendMessage("OnCollisionEnter", new Collision(new GameObject("Wall").AddComponent<BoxCollider>(), Vector3.forward));
            cone.SendMessage("OnCollisionEnter", new Collision(player, Vector3.forward));
            // A second player hit on the same object isn't counted again.
            cone.SendMessage("OnCollisionEnter", new Collision(player, Vector3.forward));
            Engine.Frame(Frame);
            Assert.True(cone == null);
            // One left out of two.
            Assert.Equal("1/2", shown.text);

            barrel.SendMessage("OnCollisionEnter", new Collision(player, Vector3.forward));
            // The last hit raises FinishHandler at once, before any frame runs.
            Assert.Equal(1, finished);
            Assert.Equal("0/2", shown.text);
        }
    }
}
