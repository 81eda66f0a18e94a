/*
 * Sorts every level from the LevelData schema into a list of normal level IDs and a list of random
 * level IDs. Manager returns the instance found in the scene, or creates a GameObject carrying
 * one. Init works only once: it turns each key such as level7 into 7, reads that level's data,
 * files the ID by its randomLevelFlag, and then sorts both lists. Both accessors call Init first,
 * so callers need no set-up order.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelIDManager : MonoBehaviour
{
    private bool initFlag = false;

    private static LevelIDManager _Manager;
    public static LevelIDManager Manager
    {
        get
        {
            if (_Manager == null)
            {
                _Manager = FindObjectOfType<LevelIDManager>();
            }
            if (_Manager == null)
            {
                _Manager = new GameObject(typeof(LevelIDManager).ToString()).AddComponent<LevelIDManager>();
            }
            return _Manager;
        }
    }

    [SerializeField]
    private List<int> _normalLevelIds = new List<int>();
    public List<int> normalLevelIds
    {
        get
        {
            Init();
            return _normalLevelIds;
        }
    }
    [SerializeField]
    private List<int> _randomLevelIds = new List<int>();
    public int randomLevelId
    {
        get
        {
            Init();
            // Random.Range with ints excludes the maximum. With 3 IDs it returns 0..299, and
            // modulo 3 gives an index 0..2. With an empty list the modulo by zero throws.
            int index = Random.Range(0, _randomLevelIds.Count * 100)% _randomLevelIds.Count;
            return _randomLevelIds[index];
        }
    }

    public void Init()
    {
        if (initFlag) { return; }
        initFlag = true;
        List<string> keys = Main.Sington().GetKeysBySchema("LevelData");
        for (int j = 0; j < keys.Count; j++)
        {
            int levelIndex = levelKeyToLevelIndex( keys [j]);
            GameDataEditor.GDELevelDataData data = Main.Sington().GetNowLevelData(levelIndex);
            if (data.randomLevelFlag)
            {
                // Contains stops IDs already in the serialized lists, or repeated keys, from being
                // added twice.
                if (!_randomLevelIds.Contains(levelIndex))
                {
                    _randomLevelIds.Add(levelIndex);
                }
            }
            else
            {
                if (!_normalLevelIds.Contains(levelIndex))
                {
                    _normalLevelIds.Add(levelIndex);
                }
            }
        }
        _normalLevelIds.Sort();
        _randomLevelIds.Sort();
    }

    public int levelKeyToLevelIndex (string keyString)
    {
        // A key such as level12 becomes 12. A remainder that isn't an integer makes int.Parse
        // throw.
        return int.Parse(keyString.Replace("level", string.Empty));
    }

    public string LevelIndexToLevelKey(int index)
    {
        return "level" + index.ToString();
    }
}
