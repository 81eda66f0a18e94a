using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The engine stand-in is one player per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh launch of the player with its own empty saved data.</summary>
public abstract class GameTest : IDisposable
{
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Host.EchoLog = false;
        Host.DataPath = dataPath;
        Host.Restart();
        ResetStatics();
    }

    // A new launch is a new process: the game's and the plug-ins' static fields get back the values
    // they had before the first test ran, and collections start empty.
    static Dictionary<FieldInfo, object> initialStatics;

    static void ResetStatics()
    {
        if (initialStatics == null)
        {
            initialStatics = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(Main).Assembly.GetTypes())
            {
                if (type.IsGenericTypeDefinition)
                    continue;
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsLiteral && !field.IsInitOnly)
                        initialStatics[field] = field.GetValue(null);
            }
        }
        foreach (KeyValuePair<FieldInfo, object> pair in initialStatics)
        {
            object value = pair.Value;
            if (value is IList && !(value is Array) || value is IDictionary)
                value = Activator.CreateInstance(value.GetType());
            pair.Key.SetValue(null, value);
        }
    }

    /// <summary>A click on a UI object, as the event system delivers it.</summary>
    protected static void Click(Component target)
    {
        ExecuteEvents.Execute(target.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }

    public void Dispose()
    {
        Host.Restart();
        if (Directory.Exists(dataPath))
            Directory.Delete(dataPath, true);
    }
}
