/*
 * Keeps a list of named camera views, each optionally bound to a transform. SetSpecialView looks a
 * view up by name, and AddSpecialView creates a view or fills in its missing transform. An editor
 * command adds entries for the four view names held by the scene's CarParkGameRule.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpecialCameraView : MonoBehaviour
{
    public List<SpecialView> specialViewList=new List<SpecialView>();

    // Start is called before the first frame update
    void Start()
    {
        
    }
    //查询特殊视角
    public SpecialView SetSpecialView(string targetName, bool checkTransform=true)
    {

        for(int i=0;i< specialViewList.Count;i++)
        {
            // The first entry with the name is returned; when checkTransform is true, entries
            // without a transform are skipped, so a later entry with the same name can match
            // instead, and null means no match.
            if(targetName.Equals(specialViewList[i].viewName))
            {
                if((!checkTransform)||(checkTransform&&specialViewList[i].targetTransform!=null))
                {
                    return specialViewList[i];
                }
            }
        }

        return null;
    }

    //添加特殊相机视角
    public void AddSpecialView(string targetName, Transform targetTransform)
    {

        SpecialView TargetSpecialView = SetSpecialView(targetName,false);

        // A new name gets a new entry, and an existing entry only gains a transform if it had
        // none, so the first non-null transform given for a name is kept.
        if(TargetSpecialView==null)
        {
            TargetSpecialView = new SpecialView();

            TargetSpecialView.viewName = targetName;
            TargetSpecialView.targetTransform = targetTransform;

            specialViewList.Add(TargetSpecialView);
        }
        else if (TargetSpecialView.targetTransform == null&&targetTransform!=null)
        {
            TargetSpecialView.targetTransform = targetTransform;
        }
    }
    [ContextMenu("FillSpecialView")]
    public void FillSpecialView()
    {
        // Expects a CarParkGameRule in the open scene; each of its four view names gets an entry
        // without a transform unless an entry with that name already exists.
        CarParkGameRule targetSingle = GameObject.FindObjectOfType<CarParkGameRule>();

        if (SetSpecialView(targetSingle.clearTrashActionCameraViewName,false) == null)
        {
            var targetSPC = new SpecialView();
            targetSPC.viewName = targetSingle.clearTrashActionCameraViewName;
            specialViewList.Add(targetSPC);
        }
        if (SetSpecialView(targetSingle.collectTrashActionCameraViewName, false) == null)
        {
            var targetSPC = new SpecialView();
            targetSPC.viewName = targetSingle.collectTrashActionCameraViewName;
            specialViewList.Add(targetSPC);
        }
        if (SetSpecialView(targetSingle.connectTrashcanActionCameraviewName, false) == null)
        {
            var targetSPC = new SpecialView();
            targetSPC.viewName = targetSingle.connectTrashcanActionCameraviewName;
            specialViewList.Add(targetSPC);
        }
        if (SetSpecialView(targetSingle.firstCameraViewName, false) == null)
        {
            var targetSPC = new SpecialView();
            targetSPC.viewName = targetSingle.firstCameraViewName;
            specialViewList.Add(targetSPC);
        }
    }

}
[System.Serializable]
public class SpecialView
{
    public string viewName;
    public Transform targetTransform; 

    public string ToString()
    {
        // Builds text such as "View Name : Cam Transform : Pivot", with placeholder wording for an
        // empty name or a missing transform.
        string resultString = string.Empty;
        if(string.IsNullOrEmpty(viewName))
        { 
            resultString += "View Name :Empty Name";
        }
        else
        {
            resultString += "View Name : "+viewName;
        }
        if (targetTransform == null )
        {
            resultString += " Transform : Empty Transform";
        }
        else
        {
            resultString += " Transform : " + targetTransform.name;
        }

        return resultString;
    }
}
