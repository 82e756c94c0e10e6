using System.Collections.Generic;
using System.Linq;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TrafficTests : EngineTest
    {
        /// <summary>A straight road along x from 0 to length, its control points as children.</summary>
        private static CurvySpline Road(float length)
        {
            CurvySpline road = Make<CurvySpline>("Road");
            foreach (float x in new[] { 0f, length })
            {
                var point = new GameObject("Control Point");
                point.transform.SetParent(road.transform);
                point.transform.position = new Vector3(x, 0, 0);
            }
            return road;
        }

        /// <summary>The car prefab as the scene holds it: controller, follower, wheel spinner and one wheel, off the road.</summary>
        private static SplineController Car(float speed)
        {
            SplineController car = Make<SplineController>("Car", c =>
            {
                c.Speed = speed;
                c.gameObject.AddComponent<CurvyLineFollow>();
                c.gameObject.AddComponent<WheelSpinner>().wheels = new List<Transform>();
                new GameObject("Wheel FL").transform.SetParent(c.transform);
            });
            car.transform.position = new Vector3(0, -50, 0);
            return car;
        }

        private static CarSplineSpawner Spawner(CurvySpline road, SplineController car, int maxSpawn, bool continueWithPool = true)
        {
            var start = new GameObject("Start");
            start.transform.position = new Vector3(2, 0, 1);
            var traffic = new GameObject("Traffic");
            return Make<CarSplineSpawner>("Spawner", s =>
            {
                s.SpawnRoot = traffic.transform;
                s.Spline = road;
                s.Car = car.gameObject;
                s.StartPoint = start.transform;
                s.MaxSpawn = maxSpawn;
                s.ContinueWithPool = continueWithPool;
                s.SpawnInterval = 1;
                s.Running = true;
            });
        }

        /// <summary>The cars a spawner has made, pooled ones included.</summary>
        private static SplineController[] Spawned(CarSplineSpawner spawner)
        {
            return spawner.SpawnRoot.GetComponentsInChildren<SplineController>(true);
        }

        [Fact]
        public void SpawnerPlacesCarsUpToItsMaximumAndReusesThoseThatReachTheEnd()
        {
            CarSplineSpawner spawner = Spawner(Road(30), Car(10), 2);

            Engine.Run(0.5f, 0.1f);
            Assert.Single(Spawned(spawner));
            Engine.Run(1.5f, 0.1f);
            SplineController[] cars = Spawned(spawner);
            Assert.Equal(2, cars.Length);
            Assert.All(cars, c => Assert.Equal(2, c.InitialPosition, 3));
            Assert.All(cars, c => Assert.Equal(0, c.transform.position.z, 3));

            spawner.Running = false;
            Engine.Run(2.5f, 0.1f);
            Assert.All(cars, c => Assert.False(c.gameObject.activeSelf));

            spawner.Running = true;
            Engine.Run(0.5f, 0.1f);
            SplineController reused = Assert.Single(cars, c => c.gameObject.activeSelf);
            Assert.InRange(reused.Position, 2, 8);
            Assert.Equal(2, Spawned(spawner).Length);
        }

        [Fact]
        public void FollowerAcceleratesAndBrakesWithinItsTopSpeedAndTheWheelsTurnWithIt()
        {
            SplineController car = Car(0);
            car.Spline = Road(100);
            CurvyLineFollow follower = car.GetComponent<CurvyLineFollow>();
            follower.TopSpeed = 10;
            follower.Acceleration = 4;
            follower.BrakeAcceleration = 3;
            Engine.Run(0.7f, 0.1f);
            Transform wheel = car.GetComponent<WheelSpinner>().wheels.Single();

            follower.Accelerate();
            follower.Accelerate();
            Assert.Equal(8, car.Speed);
            follower.Accelerate();
            Assert.Equal(10, follower.Speed);
            Assert.Equal(10, car.Speed);
            Engine.Run(0.3f, 0.1f);
            Assert.Equal(30, wheel.localRotation.eulerAngles.x, 2);
            Assert.Equal(3, car.Position, 3);

            follower.Brake(2);
            Assert.Equal(4, car.Speed);
            follower.Brake(2);
            Assert.Equal(0, follower.Speed);
            Assert.Equal(LineMovementState.Moving, follower.State);
        }

        [Fact]
        public void SpawnerWithoutPoolReuseStopsAtItsMaximum()
        {
            CarSplineSpawner spawner = Spawner(Road(10), Car(10), 1, false);

            Engine.Run(3f, 0.1f);

            Assert.False(Spawned(spawner).Single().gameObject.activeSelf);
        }

        [Fact]
        public void SpawnerWithoutMaximumKeepsInstantiating()
        {
            CarSplineSpawner spawner = Spawner(Road(100), Car(1), 0);

            Engine.Run(3.7f, 0.1f);

            Assert.Equal(4, Spawned(spawner).Length);
        }

        [Fact]
        public void SpawnerRunsOnlyWhileThePlayerIsInsideItsDistanceBand()
        {
            CarSplineSpawner spawner = Spawner(Road(10), Car(1), 1);
            var player = new GameObject("Player") { tag = "Player" };
            Collider radius = new GameObject("Radius") { tag = "RadiusCollider" }.AddComponent<SphereCollider>();

            player.transform.position = new Vector3(150, 7, 0);
            spawner.SendMessage("OnTriggerStay", radius);
            Assert.True(spawner.Running);
            player.transform.position = new Vector3(50, 0, 0);
            spawner.SendMessage("OnTriggerStay", radius);
            Assert.False(spawner.Running);
            spawner.Running = true;
            spawner.SendMessage("OnTriggerExit", radius);
            Assert.False(spawner.Running);

            Engine.Run(1f, 0.1f);
            Assert.Empty(Spawned(spawner));
        }

        [Fact]
        public void ReleasedCarFallsAndLeavesTheSpline()
        {
            SplineController car = Car(5);
            Rigidbody body = car.gameObject.AddComponent<Rigidbody>();
            Engine.Frame(0.1f);
            Assert.False(body.useGravity);

            car.GetComponent<CurvyLineFollow>().Release();

            Assert.True(body.useGravity);
            Assert.False(car.enabled);
        }
    }
}
