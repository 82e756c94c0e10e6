using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The objective terrain is 32 x 10 x 32 units over a 33-sample heightmap (one sample per unit),
    /// half high, with a ground collider at its surface (y 5). Buckets and blades stamp a 4 x 4 shape.
    /// </summary>
    public class TerrainTests : EngineTest
    {
        private const float Frame = 0.02f;

        private static Terrain ObjectiveTerrain()
        {
            var go = new GameObject("Terrain");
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
            go.AddComponent<TerrainReset>();
            go.SetActive(true);
            return terrain;
        }

        private static float HeightAt(Terrain terrain, int x, int z)
        {
            return terrain.terrainData.GetHeights(x, z, 1, 1)[0, 0];
        }

        /// <summary>A 4 x 4 shape of full weight, as the editor bakes it into the component.</summary>
        private static void Shape(GameObject go)
        {
            var baked = go.AddComponent<BakedAlphaArray>();
            baked.texRes = 4;
            baked.alphaShapeFlat = new float[16];
            for (int i = 0; i < 16; i++)
            {
                baked.alphaShapeFlat[i] = 1f;
            }
        }

        /// <summary>A bucket at the pivot of an arm whose x angle opens and closes it; the bucket is enabled as AntiBucketCheat does while the bucket moves.</summary>
        private static ExcavatorTerrainModifier Bucket(ExcavatorTerrainModifier.BucketType type, float armAngle, Vector3 position, float maxSand = 0.3f)
        {
            var arm = new GameObject("Arm");
            arm.transform.position = position;
            arm.transform.localEulerAngles = new Vector3(armAngle, 0f, 0f);
            var go = new GameObject("Bucket");
            go.SetActive(false);
            go.tag = "Bucket";
            go.transform.SetParent(arm.transform, false);
            Shape(go);
            go.AddComponent<BoxCollider>().size = new Vector3(1f, 0.5f, 1f);
            var bucket = go.AddComponent<ExcavatorTerrainModifier>();
            bucket.myBucketType = type;
            bucket.maxSand = maxSand;
            bucket.SandMesh = new GameObject("Sand").transform;
            bucket.SandMesh.SetParent(go.transform, false);
            bucket.SetEnabledState(true);
            go.SetActive(true);
            return bucket;
        }

        private static void SetArm(ExcavatorTerrainModifier bucket, float angle)
        {
            bucket.transform.parent.localEulerAngles = new Vector3(angle, 0f, 0f);
        }

        [Fact]
        public void ClosedBucketStopsDiggingWhenFullAndOpenBucketPoursItAllBack()
        {
            Terrain terrain = ObjectiveTerrain();
            ExcavatorTerrainModifier bucket = Bucket(ExcavatorTerrainModifier.BucketType.Excavator, 10f, new Vector3(16f, 6f, 16f));

            // 16 cells x 0.2 x 0.02 = 0.064 sand a frame: full (0.3) in the fifth frame.
            Engine.Run(10 * Frame, Frame);
            Assert.Equal(0.48f, HeightAt(terrain, 16, 16), 4);
            Assert.Equal(0.5f, HeightAt(terrain, 18, 16), 4);
            Assert.Equal(1f, bucket.SandMesh.localScale.z, 4);

            SetArm(bucket, 330f);
            Engine.Run(10 * Frame, Frame);
            Assert.Equal(0.5f, HeightAt(terrain, 16, 16), 4);
            Assert.False(bucket.SandMesh.gameObject.activeSelf);
        }

        [Fact]
        public void ClosedBucketDigsOnlyWhenCloserToTheGroundThanTheTerrainIsHigh()
        {
            Terrain terrain = ObjectiveTerrain();
            ExcavatorTerrainModifier bucket = Bucket(ExcavatorTerrainModifier.BucketType.Excavator, 10f, new Vector3(16f, 10.5f, 16f));

            Engine.Run(3 * Frame, Frame);
            Assert.Equal(0.5f, HeightAt(terrain, 16, 16), 4);

            bucket.transform.parent.position = new Vector3(16f, 9f, 16f);
            Engine.Frame(Frame);
            Assert.Equal(0.496f, HeightAt(terrain, 16, 16), 4);
        }

        [Fact]
        public void LoaderBucketPoursOnlyBetweenFiftyAndNinetyDegrees()
        {
            Terrain terrain = ObjectiveTerrain();
            ExcavatorTerrainModifier bucket = Bucket(ExcavatorTerrainModifier.BucketType.Loader, 300f, new Vector3(16f, 6f, 16f), 1f);

            Engine.Run(2 * Frame, Frame);
            Assert.Equal(0.492f, HeightAt(terrain, 16, 16), 4);

            SetArm(bucket, 70f);
            Engine.Frame(Frame);
            Assert.Equal(0.496f, HeightAt(terrain, 16, 16), 4);

            SetArm(bucket, 30f);
            Engine.Frame(Frame);
            Assert.Equal(0.492f, HeightAt(terrain, 16, 16), 4);
        }

        [Fact]
        public void StampFollowsTheSlidersAndSkipsTheEdgeAndTheDisabledState()
        {
            Terrain terrain = ObjectiveTerrain();
            var horizontal = new GameObject("H").AddComponent<Slider>();
            var vertical = new GameObject("V").AddComponent<Slider>();
            horizontal.maxValue = vertical.maxValue = 32f;
            var go = new GameObject("Stamp");
            go.SetActive(false);
            var sliders = go.AddComponent<TestTerrainDeforamtion>();
            sliders.horizSlider = horizontal;
            sliders.vertSlider = vertical;
            Shape(go);
            TerrainModifier stamp = go.AddComponent<TerrainModifier>();
            stamp.SetEnabledState(true);
            go.SetActive(true);

            horizontal.value = 8f;
            vertical.value = 20f;
            Engine.Frame(Frame);
            Assert.Equal(0.496f, HeightAt(terrain, 8, 20), 4);

            horizontal.value = 1f;
            Engine.Frame(Frame);
            stamp.ToggleEnabledState();
            horizontal.value = 20f;
            Engine.Frame(Frame);
            Assert.Equal(0.5f, HeightAt(terrain, 1, 20), 4);
            Assert.Equal(0.5f, HeightAt(terrain, 20, 20), 4);
            Assert.Equal(0.496f, HeightAt(terrain, 8, 20), 4);
        }

        [Fact]
        public void EditsAreUndoneWhenTheModifierGoesAndWhenTheTerrainIsDisabled()
        {
            Terrain terrain = ObjectiveTerrain();
            ExcavatorTerrainModifier bucket = Bucket(ExcavatorTerrainModifier.BucketType.Excavator, 10f, new Vector3(16f, 6f, 16f));
            Engine.Run(2 * Frame, Frame);

            Object.Destroy(bucket.gameObject);
            Engine.Frame(Frame);
            Assert.Equal(0.5f, HeightAt(terrain, 16, 16), 4);

            terrain.terrainData.SetHeights(3, 3, new float[,] { { 0.9f } });
            terrain.gameObject.SetActive(false);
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
            blade.SetEnabledState(true);
            go.SetActive(true);
            return blade;
        }

        private static FlattenTarget Zone(float target)
        {
            return Make<FlattenTarget>("Flatten zone", z =>
            {
                z.tag = "Blade";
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

            Engine.Run(2 * Frame, Frame);
            Assert.Equal(0.5f, HeightAt(terrain, 16, 16), 4);

            zone.SendMessage("OnTriggerEnter", blade.GetComponent<Collider>());
            Engine.Run(3 * Frame, Frame);
            Assert.Equal(0.488f, HeightAt(terrain, 16, 16), 4);
            Assert.Equal(1.92f, progress, 3);
            Assert.Equal(1, reached);

            zone.SendMessage("OnTriggerExit", blade.GetComponent<Collider>());
            Engine.Run(2 * Frame, Frame);
            Assert.Equal(0.488f, HeightAt(terrain, 16, 16), 4);
        }

        [Fact]
        public void BonusCountsEachMarkedObjectOnceAndOnlyWhenThePlayerHitsIt()
        {
            var hud = new GameObject("HUD");
            hud.tag = "HUD";
            new GameObject("AUX").transform.SetParent(hud.transform, false);
            var counter = new GameObject("Counter");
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
            Assert.Equal("2/2", shown.text);

            var player = new GameObject("Bulldozer").AddComponent<BoxCollider>();
            player.tag = "Player";
            cone.SendMessage("OnCollisionEnter", new Collision(new GameObject("Wall").AddComponent<BoxCollider>(), Vector3.forward));
            cone.SendMessage("OnCollisionEnter", new Collision(player, Vector3.forward));
            cone.SendMessage("OnCollisionEnter", new Collision(player, Vector3.forward));
            Engine.Frame(Frame);
            Assert.True(cone == null);
            Assert.Equal("1/2", shown.text);

            barrel.SendMessage("OnCollisionEnter", new Collision(player, Vector3.forward));
            Assert.Equal(1, finished);
            Assert.Equal("0/2", shown.text);
        }
    }
}
