/*
 * A UI button image that belongs to a named group in a static registry. Awake registers the object
 * under its TypeName and makes sure an Image and a Button are present; OnDestroy unregisters it.
 * ChangeImageState activates the group member whose ImageName matches and deactivates the rest.
 * SetImage swaps sprites when isImageChange is set and plays the show or hide tween named in
 * UiAimaName.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
/// <summary>
/// 状态变化图片
/// </summary>
public class ChangeImage : MonoBehaviour
{
    public string TypeName;
    public string ImageName;
    public string UiAimaName;
    /// <summary>
    /// 当前图片
    /// </summary>
    public Image _image;
    /// <summary>
    /// 开启图片
    /// </summary>
    public Sprite ActivateImage;
    /// <summary>
    /// 未开启图片
    /// </summary>
    public Sprite NoActivateImage;
    Button button;
    /// <summary>
    /// 是否被激活
    /// </summary>
    public bool isActivate = false;
    /// <summary>
    /// 是否需要变换图片
    /// </summary>
    public bool isImageChange = false;
    /// <summary>
    /// 点击事件
    /// </summary>
    public UnityEvent ClickEvent;
    /// <summary>
    /// Static registry shared by every instance for the whole session; an entry is removed when
    /// its object is destroyed.
    /// </summary>
    static Dictionary<string, List<ChangeImage>> allChangeImage = new Dictionary<string, List<ChangeImage>>(); 
    /// <summary>
    /// A group's list is created the first time its type name is used; Add does not check for
    /// duplicates, so registering the same instance twice lists it twice.
    /// </summary>
    public static void AddChangeImage(string typename, ChangeImage changeImage) {
        if (!allChangeImage.ContainsKey(typename))
        {
            allChangeImage.Add(typename, new List<ChangeImage>());
        }
        allChangeImage[typename].Add(changeImage);
    }

    public static void ChangeImageState(string typename, string showName)
    {
        Debug.Log("变化状态"+showName);
        if (!allChangeImage.ContainsKey(typename))
        {
            Debug.LogError("不存在该类型--->" + typename);
            return;
        }
        for (int i = 0; i < allChangeImage[typename].Count; i++)
        {
            // For a group with ImageNames A, B and C, showName "B" activates B and deactivates A
            // and C; a name that matches nothing deactivates the whole group.
            if (showName == allChangeImage[typename][i].ImageName)
            {
                allChangeImage[typename][i].SetImage(true);
            }
            else {
                allChangeImage[typename][i].SetImage(false);
            }
        }
    }
    void Awake()
    {
        // Objects whose TypeName is empty join no group and can only be switched by calling
        // SetImage directly.
        if (TypeName != string.Empty)
        {
            AddToGroupChangeImage();
        }
        _image = GetComponent<Image>();
        if (!_image)
        {
            _image = gameObject.AddComponent<Image>();
        }
        button = GetComponent<Button>();
        if (!button)
        {
            gameObject.AddComponent<Button>();
        }
    }
	// Use this for initialization
	void Start () {
        
	}
    void OnDestroy()
    {
        if (allChangeImage.ContainsKey(TypeName))
        {
            allChangeImage[TypeName].Remove(this);
        }
    }
    public void AddToGroupChangeImage() {
        AddChangeImage(TypeName, this);
    }
    public void SetImage(bool bol) {
        // Calls that match the current state do nothing, so no tween replays; on a fresh instance
        // (isActivate false), SetImage(false) has no effect.
        if (bol == isActivate)
        {
            return;
        }
        if (!bol)
        {
            isActivate = false;
            if (_image && isImageChange)
            {
                _image.sprite = NoActivateImage;
                _image.SetNativeSize();
            }
            UITween.HideTween(UiAimaName);
        }
        else {
            isActivate = true;
            if (_image && isImageChange)
            {
                _image.sprite = ActivateImage;
                _image.SetNativeSize();
            }
            UITween.ShowTween(UiAimaName);
        }
        isActivate = bol;
    }

}
