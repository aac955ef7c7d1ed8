/*
 * Wraps one UI object and fetches its common UI components once in the constructor, so callers
 * reach them through properties. A property is null when the object lacks that component.
 * AddListener and SetSprite log a message instead of acting when the component they need is
 * missing.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIUtilData
{
    public GameObject Go { get; private set; }

    public Transform Trans { get; private set; }

    public RectTransform RectTrans { get; private set; }

    public Button Btn { get; private set; }

    public Image Img { get; private set; }

    public Text Text { get; private set; }

    public TextMeshProUGUI Tmp { get; private set; }

    public Slider Slider { get; private set; }

    public Toggle Tog { get; private set; }

    public InputField Input { get; private set; }

    public CanvasGroup CvG { get; private set; }

    public UIUtilData(RectTransform rectTrans)
    {
        RectTrans = rectTrans;
        Go = rectTrans.gameObject;

        Trans = Go.transform;

        // Components are looked up only here, so components added later are not seen.
        Btn = rectTrans.GetComponent<Button>();
        Img = rectTrans.GetComponent<Image>();
        Text = rectTrans.GetComponent<Text>();
        Tmp = rectTrans.GetComponent<TextMeshProUGUI>();
        Slider = rectTrans.GetComponent<Slider>();
        Tog = rectTrans.GetComponent<Toggle>();
        Input = rectTrans.GetComponent<InputField>();
        CvG = rectTrans.GetComponent<CanvasGroup>();
    }

    /// <summary>
    /// 添加Button按钮监听
    /// </summary>
    public void AddListener(Action action)
    {
        if (Btn != null)
        {
            Btn.onClick.AddListener(() =>
            {
                action();
                // action.Method.Name is the name of the method the delegate calls. A method not
                // named ClickClose also plays the "Button" clip through AudioMgr after it runs.
                if (action.Method.Name != "ClickClose")
                {
                    MonoSingleton<AudioMgr>.Instance.PlayAudio("Button", 1, false);
                }
            });
        }
        else
        {
            Debug.LogError("当前物体不存在Button组件，物体名称为：" + Go.name);
        }
    }

    /// <summary> 设置贴图
    /// 
    /// </summary>
    public void SetSprite(Sprite sprite, bool isNativeSize = false)
    {
        if (Img != null)
        {
            Img.sprite = sprite;
            if (isNativeSize)
            {
                // Resizes the Image to the sprite's pixel size.
                Img.SetNativeSize();
            }
        }
        else
        {
            Debug.Log("当前物体不存在Image组件，物体名称为：" + Go.name);
        }
    }
    //设置物体的状态
    public void SetActive(bool state)
    {
        Go.SetActive(state);
    }
}
