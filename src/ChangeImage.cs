/*
 * Groups UI images by TypeName in a static dictionary shared by all instances, so selecting a name
 * in a group swaps every member's sprite. Members whose ImageName matches get ActivateImage and
 * their tween shown, and the rest get NoActivateImage and their tween hidden. Components join
 * their group in Awake and leave it in OnDestroy, while Start fills in a missing Image, Button or
 * UITween reference. SetImage skips calls that do not change the state, so the serialized
 * isActivate value decides whether the first call does anything.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


/// <summary>
/// UI图片的激活与非激活状态管理，共用同一个脚本和逻辑，通过组名称区分
/// </summary>

public class ChangeImage : MonoBehaviour 
{
    /// <summary>
    /// Group key; an empty string keeps the component out of every group.
    /// </summary>
    public string TypeName;
    //当前显示图片
    //（注意：两种组的GameObject名称不可以相同!!!）
    public Image _image;
    //显示图片的名称
    //（注意：两种组的名称不可以相同，同一组的名称可以相同!!!）
    public string ImageName;
    //激活状态下显示的图片
    public Sprite ActivateImage;
    //非激活状态下显示的图片
    public Sprite NoActivateImage;

    private Button button;
    //激活状态
    public bool isActivate;

    UITween UiAnimation;

    //数据字典
    static Dictionary<string, List<ChangeImage>> allChangeImage = new Dictionary<string, List<ChangeImage>>();

    
    public UnityEvent ClickEvent;

    #region 静态方法
    /// <summary>
    /// 添加图片到数据字典 
    /// </summary>
    /// <param name="typename">组类型名称</param>
    /// <param name="changeImage">需要添加的UI图片</param>
    public static void AddChangeImage(string typename, ChangeImage changeImage)
    {
        // The first registration for a name creates its list; registering the same component again
        // lists it twice.
        if (!allChangeImage.ContainsKey(typename))
        {
            allChangeImage.Add(typename, new List<ChangeImage>());
        }

        allChangeImage[typename].Add(changeImage);
    }

    /// <summary>
    /// 设置组内图片的激活或者非激活状态
    /// </summary>
    /// <param name="typename">组类型名称</param>
    /// <param name="showName">需要显示的图片</param>
    public static void ChangeImageState(string typename, string showName)
    {
        if (!allChangeImage.ContainsKey(typename))
        {
            Debug.LogError("不存在该类型--->" + typename);
            return;
        }

        List<ChangeImage> typechangeImage = allChangeImage[typename];
        for (int i = 0; i < typechangeImage.Count; i++)
        {
            // Every member with a matching ImageName is activated, so several can be active at
            // once, and a showName that matches none deactivates the whole group.
            if (showName == typechangeImage[i].ImageName)
            {
                typechangeImage[i].SetImage(true);
            }
            else
            {
                typechangeImage[i].SetImage(false);
            }
        }
    }
    #endregion

    void Awake()
    {
        // Registration happens in Awake, before any Start, so the group is complete before other
        // scripts' Start calls switch it.
        if (TypeName != string.Empty)
        {
            AddToGroupChangeImage();
        }
    }

    void OnDestroy()
    {
        if (TypeName != string.Empty)
        {
            allChangeImage[TypeName].Remove(this);
        }
    }

    void Start()
    {
        //获得ui组件。若为空，就新建一个
        _image = this.GetComponent<Image>();
        if (!_image)
        {
            _image = this.gameObject.AddComponent<Image>();
        }

        button = this.GetComponent<Button>();
        if (!button)
        {
            // Ensures the object has a Button so it can receive clicks.
            this.gameObject.AddComponent<Button>();
        }

        if (!UiAnimation)
        {
            UiAnimation = GetComponent<UITween>();
        }
    }

    /// <summary>
    /// 将图片添加进数据字典
    /// </summary>
    public void AddToGroupChangeImage()
    {
        AddChangeImage(TypeName,this);
    }

    /// <summary>
    /// 设置图片激活或者非激活状态，PS：用的时候切记注意激活和非激活图片的赋值
    /// </summary>
    /// <param name="activate">是否激活 激活图片true 非激活图片false</param>
    public void SetImage(bool activate)
    {
        // With isActivate already true, SetImage(true) returns here and leaves a wrongly assigned
        // sprite unchanged.
        if (activate == isActivate)
        {
            return;
        }
        if (!activate)
        {
            isActivate = false;
            if (_image)
            {
                _image.sprite = NoActivateImage;
            }
            if (UiAnimation)
            {
                UiAnimation.Hide();
            }
            
        }
        else
        {
            isActivate = true;
            if (_image)
            {
                _image.sprite = ActivateImage;
            }
            if (UiAnimation)
            {
                UiAnimation.Show();
            }
        }
        //程序执行的顺序问题，重复给布尔变量赋值，确保数值正确
        isActivate = activate;
    }
}
