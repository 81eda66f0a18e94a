/*
 * Two game states with values 0 and 1, in declaration order.
 */
using UnityEngine;

public enum GameState
{
    运行,
    pause,
}
