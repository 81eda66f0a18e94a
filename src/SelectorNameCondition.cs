/*
 * Filters a selector's results by object names. CullResult clears nulls and, if parentKeyWords has
 * entries, keeps only results whose parent name contains one of them. It then removes results
 * whose own name contains any except word, and keeps only those whose name contains one of the
 * expect words. Reset sets no target type, so the passes rely only on each result's name and
 * transform.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;

public class SelectorNameCondition : SelectorCondition {

    public List<string> parentKeyWords = new List<string>();
    public List<string> selfExceptWords = new List<string>();
    public List<string> selfExpectWords = new List<string>();

    public override void Reset()
    {
        // Unlike the other conditions, this leaves targetTypeName as the base reset set it.
        base.Reset();
    }

    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if(targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        if(parentKeyWords.Count > 0)
        {
            CullObjectByParentName(parentKeyWords);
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

    void CullObjectByExceptSelfName(string exceptWord)
    {
        // Null or empty words are skipped, since an empty substring matches every name.
        if(!string.IsNullOrEmpty(exceptWord))
        {
            for(int i = 0; i < targetSelector.results.Count;i++)
            {
                if(targetSelector.results[i].name.Contains(exceptWord))
                {
                    targetSelector.results.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    void CullObjectByParentName(List<string> parentWords)
    {
        // Results with no parent are never removed by this pass. Example: with words {Wall}, a
        // result under WallGroup is kept, one under Floor is removed, and a root object is kept.
        for(int i = 0; i < targetSelector.results.Count;i++)
        {
            if(targetSelector.results[i].transform.parent != null)
            {
                bool isValid = true;
                for(int k = 0; k < parentWords.Count; k++)
                {
                    // A case-sensitive substring test on the direct parent only; grandparents are
                    // not checked.
                    if(targetSelector.results[i].transform.parent.name.Contains(parentWords[k]))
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
    }

    /// <summary>
    /// A result survives when any of the words is a substring of its own name. An empty word
    /// matches every name, so it keeps all results.
    /// </summary>
    void CullObjectByExpectSelfName(List<string> expectWords)
    {
        for(int i = 0; i < targetSelector.results.Count; i++)
        {
            bool isValid = true;
            for(int e = 0; e < expectWords.Count; e++)
            {
                if(targetSelector.results[i].name.Contains(expectWords[e]))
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

    [ContextMenu("AddNameToExceptList")]
    public void AddNameToExceptList()
    {
        List<UnityEngine.Object> targetObjects = GameObjectSelector.GetSelectedTypeObject<UnityEngine.Object>();
        for(int i = 0; i < targetObjects.Count; i++)
        {
            // Names come from any selected object, and duplicates are skipped.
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
