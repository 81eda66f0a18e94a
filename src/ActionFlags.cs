/*
 * None is zero; the two actions take separate bit values, 1 and 2.
 */
using UnityEngine;

public enum ActionFlags
{
    None = 0,
    CollectTrashAction = 1, //回收垃圾自动化
    ClearTrashAction = 2, //清理垃圾自动化
}
