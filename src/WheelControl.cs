/*
 * Serializable settings for one wheel. VehicleController.Initialize fills nomralStiffness and
 * fwheelFrinctionCure from the collider's forward friction.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelControl
{
    [SerializeField]
    public WheelCollider Collider;

    [SerializeField]
    public float nomralStiffness;
    [SerializeField]
    public WheelFrictionCurve fwheelFrinctionCure;

    [SerializeField]
    public Transform Transform;

    /// <summary>
    /// Spin angle in degrees, built up by AlignWheel and never wrapped.
    /// </summary>
    [SerializeField]
    public float Rotation;

    [SerializeField]
    public float SteerAngle;

    [SerializeField]
    public float Torque;

    [SerializeField]
    public bool HasSteering;

    [SerializeField]
    public bool HasTorque;

    [SerializeField]
    public bool HasEBrake;
}
