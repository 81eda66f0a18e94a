/*
 * Lays out three linear roads joined at a junction, an NPC car prefab and a spawn trigger, then
 * follows one car from its creation to its removal by sending trigger and collision messages by
 * hand. Road builds a spline whose control points are child objects at the given positions, in
 * order. The truck is only a collider named CarMainTrigger, and each OnTriggerEnter it sends to
 * the spawn point is one chance to create a car.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;
using Xunit;

public class TrafficTests : GameTest
{
    static CurvySpline Road(string name, params Vector3[] points)
    {
        CurvySpline road = new GameObject(name).AddComponent<CurvySpline>();
        road.Interpolation = CurvyInterpolation.Linear;
        for (int i = 0; i < points.Length; i++)
        {
            CurvySplineSegment point = new GameObject("CP" + i).AddComponent<CurvySplineSegment>();
            point.transform.SetParent(road.transform);
            point.transform.position = points[i];
        }
        return road;
    }

    [Fact]
    public void NpcCarsSpawnOnFreePointsFollowTheRoadAndLeave()
    {
        // Added only if absent, so the name is never listed twice.
        if (!Host.LayerNames.Contains("NpcCar"))
            Host.LayerNames.Add("NpcCar");
        GameObject carPrefab = Host.RegisterPrefab("NpcCar", () =>
        {
            GameObject car = new GameObject("NpcCar", typeof(Rigidbody), typeof(BoxCollider));
            car.layer = LayerMask.NameToLayer("NpcCar");
            NpcCar npc = car.AddComponent<NpcCar>();
            npc.ray = new GameObject("Ray").transform;
            npc.ray.SetParent(car.transform);
            npc.wheels = new Transform[0];
            npc.speed = 20;
            npc.hitSleepTime = 1;
            return car;
        });
        EasyTrafficSystem traffic = null;
        CreatCarTrigger spawn = null;
        CurvySpline main = null, left = null, right = null;
        Collider truck = null;
        Host.Build(() =>
        {
            traffic = new GameObject("EasyTrafficSystem").AddComponent<EasyTrafficSystem>();
            main = Road("Main", new Vector3(0, 0, 0), new Vector3(0, 0, 20), new Vector3(0, 0, 40));
            left = Road("Left", new Vector3(0, 0, 46), new Vector3(-30, 0, 46));
            right = Road("Right", new Vector3(0, 0, 46), new Vector3(30, 0, 46));
            // Main's last point, at z 40, is the junction: its TrafficPointInfo lists the first
            // points of Left and Right, which both start at (0, 0, 46).
            main.ControlPoints[2].gameObject.AddComponent<TrafficPointInfo>().nextSegments =
                new List<CurvySplineSegment> { left.ControlPoints[0], right.ControlPoints[0] };
            traffic.roads = new[] { main, left, right };
            traffic.cars = new[] { carPrefab };
            traffic.npcList = new List<NpcCar>();
            spawn = new GameObject("CarTriggerPoint").AddComponent<CreatCarTrigger>();
            spawn.transform.SetParent(traffic.transform);
            spawn.rootSystem = traffic;
            // Ties the spawn point to Main's point 0, where the test expects the car to appear
            // with that point as its target.
            spawn.GetTarget(main, 0);
            spawn.transform.forward = Vector3.forward;
            truck = new GameObject("CarMainTrigger", typeof(Rigidbody), typeof(BoxCollider)).GetComponent<Collider>();
        });
        // The system starts only after a second, with the road splines hidden.
        Host.Message(spawn.gameObject, "OnTriggerEnter", truck);
        Assert.Empty(traffic.npcList);
        Host.Run(1.1f);
        // A second after the truck's first entry the system has started and hidden the roads, and
        // that entry made no car.
        Assert.False(main.gameObject.activeSelf);

        // A free point creates a car (now and then it lets the truck pass without one).
        for (int i = 0; i < 50 && traffic.npcList.Count == 0; i++)
            Host.Message(spawn.gameObject, "OnTriggerEnter", truck);
        // The loop above tries up to 50 entries, since a free point may skip a car; Assert.Single
        // then requires that exactly one was made.
        NpcCar npc = Assert.Single(traffic.npcList);
        Assert.Equal(Vector3.zero, npc.transform.position);
        Assert.Same(main.ControlPoints[0], npc.target);

        // It drives along the control points and takes one of the junction's roads.
        Assert.True(Host.RunUntil(() => npc.target == main.ControlPoints[2], 3));
        Assert.True(npc.transform.position.z > 10);
        // Reaching the junction point within 3 s, with z past 10, shows the car drove along Main;
        // its next target must be one of the two branch starts.
        Assert.True(Host.RunUntil(() => npc.target != main.ControlPoints[2], 3));
        Assert.Contains(npc.target, new[] { left.ControlPoints[0], right.ControlPoints[0] });

        // A hit stops it for hitSleepTime.
        Host.Message(npc.gameObject, "OnCollisionEnter", new Collision(truck));
        Vector3 stopped = npc.transform.position;
        Host.Run(0.5f);
        // Stopped for hitSleepTime 1: still in state hit and not moved at 0.5 s, back to run and
        // moving again at 1.1 s.
        Assert.Equal(NpcCar.NpcCarState.hit, npc.state);
        Assert.Equal(stopped, npc.transform.position);
        Host.Run(0.6f);
        Assert.Equal(NpcCar.NpcCarState.run, npc.state);
        Assert.NotEqual(stopped, npc.transform.position);

        // While an NPC car is on the point, no other car is created there.
        Host.Message(spawn.gameObject, "OnTriggerEnter", npc.GetComponent<Collider>());
        // Twenty truck entries while the car's own collider is in the point must leave the count
        // at one.
        for (int i = 0; i < 20; i++)
            Host.Message(spawn.gameObject, "OnTriggerEnter", truck);
        Assert.Single(traffic.npcList);

        // Out of the truck's trigger the car is removed.
        Host.Message(npc.gameObject, "OnTriggerExit", truck);
        Host.Step();
        // One step after the exit the car must be destroyed; == null is used because only Unity's
        // operator treats a destroyed object as null.
        Assert.True(npc == null);
        Assert.Empty(Host.Exceptions);
    }
}
