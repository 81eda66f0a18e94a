using UnityEngine;
using FluffyUnderware.Curvy;

/// <summary>
/// Explicit values 0 to 2 keep stored choices stable if members are reordered.
/// </summary>
public enum CurvySplineConnectorType
{
    LastConnectFirst = 0, //最后一个节点连接 另一个曲线的第一个节点
    FirstConnectFirst = 1, //第一个节点连接 另一个曲线的第一个节点
    LastConnectLast = 2, //最后一个节点连接 另一个曲线的最后一个节点
}
