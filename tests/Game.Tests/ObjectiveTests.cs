using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using WelbeVel.Events.Impl;
using Xunit;

namespace Game.Tests
{
    public class ObjectiveTests : EngineTest
    {
        /// <summary>Sets a serialized field as the inspector would.</summary>
        private static void Set(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>A collider with a tag and a layer, to be sent in trigger messages.</summary>
        private static BoxCollider Body(string tag, int layer = 0, Transform parent = null)
        {
            var go = new GameObject(tag);
            go.tag = tag;
            go.layer = layer;
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            return go.AddComponent<BoxCollider>();
        }

        private static MeshRenderer Marker()
        {
            var marker = new GameObject("Marker").AddComponent<MeshRenderer>();
            marker.sharedMaterial = new Material();
            return marker;
        }

        private static PickupObject Load(string name)
        {
            PickupObject load = Make<PickupObject>(name, p => p.gameObject.AddComponent<Rigidbody>());
            Body("Load", 0, load.transform);
            return load;
        }

        private static void Stay(Component zone, PickupObject load)
        {
            zone.gameObject.SendMessage("OnTriggerStay", load.GetComponentInChildren<BoxCollider>());
        }

        [Fact]
        public void DropOffCountsEachReleasedLoadOnceAndForgetsLoadsThatLeave()
        {
            var attach = new GameObject("Truck bed").transform;
            int completions = 0;
            CraneDropOffPoint zone = Make<CraneDropOffPoint>(setup: z =>
            {
                z.totalObjects = 2;
                z.Tags.Add("Load");
                z.AttachTransform = attach;
            });
            zone.OnObjectiveCompleted.AddListener(() => completions++);
            PickupObject first = Load("First"), second = Load("Second");

            first.PickupState = PickupObject.StatePickup.Active;
            Stay(zone, first);
            first.PickupState = PickupObject.StatePickup.Inactive;
            Stay(zone, first);
            Stay(zone, first);
            zone.SendMessage("OnTriggerStay", Body("Untagged").GetComponent<Collider>());
            Assert.Equal(0, completions);

            zone.SendMessage("OnTriggerExit", first.GetComponentInChildren<BoxCollider>());
            Assert.Equal(PickupObject.StatePlacement.Bad, first.PlacementState);
            Stay(zone, second);
            Assert.Equal(0, completions);

            Stay(zone, first);
            Assert.Equal(1, completions);
            Assert.False(zone.gameObject.activeSelf);
            Assert.Equal(PickupObject.StatePickup.Complete, second.PickupState);
            Assert.Same(attach, first.transform.parent);
            Assert.True(first.Rigidbody.isKinematic);
        }

        [Fact]
        public void HitBoxFiltersByTagListOrLayerAndReportsOnlyTheCheckedPhases()
        {
            var seen = new List<string>();
            HitBox byTags = Make<HitBox>("By tags", h =>
            {
                Set(h, "_checkingMode", CheckingMode.MultipleTags);
                Set(h, "_tags", new[] { "Car", "Trailer" });
            });
            HitBox byLayer = Make<HitBox>("By layer", h =>
            {
                Set(h, "_checkingMode", CheckingMode.Layer);
                Set(h, "_layer", (LayerMask)(1 << 8));
                Set(h, "_triggerStateChecking", TriggerState.EnterStay);
            });
            byTags.OnHitboxStateChanged.AddListener((s, t) => seen.Add("tags " + s + " " + t));
            byLayer.OnHitboxStateChanged.AddListener((s, t) => seen.Add("layer " + s + " " + t));

            foreach (string message in new[] { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit" })
            {
                byTags.SendMessage(message, Body("Trailer"));
                byTags.SendMessage(message, Body("Player"));
                byLayer.SendMessage(message, Body("Player", 8));
                byLayer.SendMessage(message, Body("Car", 9));
            }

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
            back.SendMessage("OnTriggerStay", player);
            front.SendMessage("OnTriggerExit", player);
            Assert.Equal(1, check.Counter);

            check.enabled = false;
            back.SendMessage("OnTriggerExit", player);
            Assert.Equal(1, check.Counter);
        }

        [Fact]
        public void PalletReportsPlacedConnectedAndRemovedWithItsIdOnTheBus()
        {
            var heard = new List<string>();
            var listener = new GameObject("Mission").AddComponent<EventController>();
            listener.AddListener<PalletePlacedEvent>(e => heard.Add("placed " + e.ID));
            listener.AddListener<PalleteConnectedEvent>(e => heard.Add("connected " + e.ID));
            listener.AddListener<PalleteRemovedEvent>(e => heard.Add("removed " + e.ID));
            ForkliftPallete pallet = Pallet(7, new Vector3(0f, 1f, 0f));
            ForkliftPallete below = Pallet(8, Vector3.zero);
            var events = pallet.gameObject.AddComponent<ForkliftPalleteEvents>();
            pallet.PalletePlaced.AddListener(events.OnPalletePlaced);
            pallet.PalleteConnected.AddListener(events.OnPalleteConnected);
            pallet.PalleteRemoved.AddListener(events.OnPalleteRemoved);
            Engine.Frame(0.02f);

            pallet.SendMessage("OnTriggerEnter", Body("DropoffCarton"));
            pallet.SendMessage("OnTriggerEnter", Body("PalleteFork"));
            pallet.SendMessage("OnTriggerEnter", below.GetComponent<BoxCollider>());
            pallet.SendMessage("OnTriggerExit", Body("DropoffCarton"));
            Engine.Frame(0.02f);

            Assert.Equal(new[] { "placed 7", "connected 7", "removed 7" }, heard);
            Assert.Equal(Color.yellow, pallet.markerMesh.material.GetColor("_Color"));
        }

        [Fact]
        public void PalletOnTheForkIsPlacedWhenTheForkLeavesAndOnlyStackedPalletsConnect()
        {
            var placed = new List<int>();
            var connected = new List<int>();
            ForkliftPallete pallet = Pallet(4, Vector3.zero);
            ForkliftPallete beside = Pallet(5, new Vector3(2f, 0.2f, 0f));
            ForkliftPallete above = Pallet(6, new Vector3(0f, 0.8f, 0f));
            pallet.PalletePlaced.AddListener(placed.Add);
            pallet.PalleteConnected.AddListener(connected.Add);
            pallet.PalleteDisconnected.AddListener(id => connected.Remove(id));
            Engine.Frame(0.02f);

            pallet.SendMessage("OnTriggerEnter", Body("PalleteFork"));
            pallet.SendMessage("OnTriggerEnter", Body("DropoffCarton"));
            Engine.Frame(0.02f);
            Assert.Empty(placed);
            Assert.Equal(Color.green, pallet.markerMesh.material.GetColor("_Color"));
            pallet.SendMessage("OnTriggerExit", Body("PalleteFork"));
            Assert.Equal(new[] { 4 }, placed);

            pallet.SendMessage("OnTriggerEnter", beside.GetComponent<BoxCollider>());
            pallet.SendMessage("OnTriggerEnter", above.GetComponent<BoxCollider>());
            Assert.Equal(new[] { 4 }, connected);
            pallet.SendMessage("OnTriggerExit", above.GetComponent<BoxCollider>());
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
                p.boundsCollider = Body("Bounds", 0, p.transform);
                p.gameObject.AddComponent<BoxCollider>();
            });
        }
    }
}
