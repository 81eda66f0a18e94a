/*
 * Filters a selector's MeshFilter results by their shared mesh and by words in that mesh's name.
 * CullResult clears nulls and then runs four passes in order: it drops meshes in exceptMeshs,
 * keeps only meshes in expectMeshs, drops names containing any except word, and keeps only names
 * containing an expect word. Each pass narrows the list left by the one before, and an empty
 * expect list skips its pass. The mesh adders append the selected meshes as they are, while the
 * name adders skip names already present.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;

public class SelectorMeshFilterCondition : SelectorCondition {
    public List<Mesh> exceptMeshs = new List<Mesh>();
    public List<Mesh> expectMeshs = new List<Mesh>();
    public List<string> selfExceptWords = new List<string>();
    public List<string> selfExpectWords = new List<string>();
    public override void Reset()
    {
        base.Reset();
        // Every cull pass casts its results to MeshFilter.
        targetSelector.targetTypeName = "MeshFilter";
    }

    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if(targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        for(int i = 0; i < exceptMeshs.Count; i++)
        {
            CullObjectByExceptMesh(exceptMeshs[i]);
        }
        if(expectMeshs.Count > 0)
        {
            CullObjectByExpectMesh(expectMeshs);
        }
        for(int i = 0; i < selfExceptWords.Count; i++)
        {
            CullObjectByExceptSelfName(selfExceptWords[i]);
        }
        if(selfExpectWords.Count > 0)
        {
            CullObjectByExpectSelfName(selfExpectWords);
        }
    }

    void CullObjectByExceptMesh(Mesh exceptMesh)
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            MeshFilter target = targetSelector.results[i] as MeshFilter;
            // Meshes are compared by asset reference, so a null entry in exceptMeshs removes the
            // filters that have no mesh.
            if(target.sharedMesh == exceptMesh)
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// A filter is kept only if its sharedMesh equals one entry of the list.
    /// </summary>
    void CullObjectByExpectMesh(List<Mesh> expectMeshList)
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            MeshFilter target = targetSelector.results[i] as MeshFilter;
            bool isValid = true;
            for(int e = 0; e < expectMeshList.Count; e++)
            {
                if(target.sharedMesh == expectMeshList[e])
                {
                    isValid = false;
                    break;
                }
            }
            if(isValid)
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    void CullObjectByExceptSelfName(string exceptWord)
    {
        // Null or empty words are skipped: string.Contains matches every name on an empty word and
        // throws on null.
        if(!string.IsNullOrEmpty(exceptWord))
        {
            for(int i = 0; i < targetSelector.results.Count;i++)
            {
                MeshFilter target = targetSelector.results[i] as MeshFilter;
                // Filters with no mesh are never removed by this pass. The match is a
                // case-sensitive substring test, so the word Rock removes Rock_01 and BigRock but
                // not rock.
                if(target.sharedMesh != null && target.sharedMesh.name.Contains(exceptWord))
                {
                    targetSelector.results.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Unlike the except pass, filters with no mesh never match here and are always removed. Empty
    /// words are not skipped, so an empty expect word keeps every filter that has a mesh.
    /// </summary>
    void CullObjectByExpectSelfName(List<string> expectWords)
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            MeshFilter target = targetSelector.results[i] as MeshFilter;
            bool isValid = true;
            for(int e = 0; e < expectWords.Count; e++)
            {
                if(target.sharedMesh != null && target.sharedMesh.name.Contains(expectWords[e]))
                {
                    isValid = false;
                    break;
                }
            }
            if(isValid)
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("AddMeshToExceptList")]
    public void AddMeshToExceptList()
    {
        exceptMeshs.AddRange(GameObjectSelector.GetSelectedTypeObject<Mesh>());
    }

    [ContextMenu("AddMeshToExpectList")]
    public void AddMeshToExpectList()
    {
        expectMeshs.AddRange(GameObjectSelector.GetSelectedTypeObject<Mesh>());
    }

    [ContextMenu("AddNameToExceptList")]
    public void AddNameToExceptList()
    {
        List<UnityEngine.Object> targetObjects = GameObjectSelector.GetSelectedTypeObject<UnityEngine.Object>();
        for(int i = 0; i < targetObjects.Count; i++)
        {
            // Names come from any selected object, not only from meshes, and a name already in the
            // list is not added twice.
            if(!selfExceptWords.Contains(targetObjects[i].name))
            {
                selfExceptWords.Add(targetObjects[i].name);
            }
        }
    }

    [ContextMenu("AddNameToExpectList")]
    public void AddNameToExpectList()
    {
        List<UnityEngine.Object> targetObjects = GameObjectSelector.GetSelectedTypeObject<UnityEngine.Object>();
        for(int i = 0; i < targetObjects.Count; i++)
        {
            if(!selfExpectWords.Contains(targetObjects[i].name))
            {
                selfExpectWords.Add(targetObjects[i].name);
            }
        }
    }
}
