/*
 * Runs the avatar shop screen. At start it shades each child avatar model grayscale or colored,
 * based on whether it has been bought, and marks the current avatar with the selector.
 * CharacterAvatar calls CheckSelectedAvatar as an avatar reaches the front; that call fills in the
 * name and price labels and shows either Buy or Select. Taps and the Buy and Play handlers then
 * record purchases, recolor models and save the chosen avatar. Play and Back finish by scaling up
 * a vignette and loading the gameplay scene. The instance, the current avatar, the last texts and
 * the OnPlayAvatar event are static so other scripts can reach them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System;

public class CharacterActivation : MonoBehaviour
{
    // Properties
    //---------------------------------------------------------------------------------
    public static CharacterActivation CA;
    /// <summary>
    /// Listeners get no arguments, so each one decides for itself whether it is the avatar being
    /// played.
    /// </summary>
    public delegate void PlayAvatar();

    [SerializeField]
    private Shader _coloredShader;
    [SerializeField]
    private SelectorScript _selector;
    [SerializeField]
    private AvatarData _avatar;
    [SerializeField]
    private Shader _grayscaleShader;
    public Button BuyButton;
    public Button SelectButton;
    public Animator Roseta;
    public RectTransform LoaderVigniete;
    [SerializeField]
    private Text _name;
    [SerializeField]
    private Text _price;

    /// <summary>
    /// Copies of the last texts that CheckSelectedAvatar wrote, kept static so they can be read
    /// without a reference to the labels.
    /// </summary>
    public static string _pricetext;
    public static string _nametext;
    //---------------------------------------------------------------------------------
    public static Transform _currentSelectedAvatar;
    [SerializeField]
    private PurchaserScript _purchaser;

    public Transform CurrentSelectedAvatar { get { return _currentSelectedAvatar; } }
    /// <summary>
    /// Starts as an empty delegate so Play can invoke it without a null check when nothing has
    /// subscribed.
    /// </summary>
    public static PlayAvatar OnPlayAvatar = delegate { };

    private void Awake()
    {
        CA = this;
        TapAvatarScript.OnTapAvatar += CheckTap;
        // Each direct child is one avatar, and its GameObject name is the purchase key. Unbought
        // avatars with a main texture go grayscale. Unbought ones without a texture get the
        // colored shader. Bought ones are colored, except the current avatar, which only gets the
        // selector and keeps its existing material.
        for (int i = 0; i < transform.childCount; i++)
            if (!GameStateSingleton.Instance.IsAvatarBought(transform.GetChild(i).transform.name))
                if (transform.GetChild(i).GetComponent<MeshRenderer>().material.mainTexture)
                    SetGrayscaleAvatar(transform.GetChild(i).GetComponent<MeshRenderer>());
                else
                    SetColoredAvatar(transform.GetChild(i).GetComponent<MeshRenderer>());
            else
                if (GameStateSingleton.Instance.GetCurrentAvatar() == transform.GetChild(i).transform.name)
                    SetSelectedAvatar(transform.GetChild(i));
                else
                    SetColoredAvatar(transform.GetChild(i).GetComponent<MeshRenderer>());
    }

    private void OnDestroy()
    {
        // Unsubscribes so the static tap event does not keep calling into a destroyed component
        // after a scene change.
        TapAvatarScript.OnTapAvatar -= CheckTap;
    }

    /// <summary>
    /// Acts only when the tapped avatar is already at the front. If the Buy button is visible, the
    /// tap purchases through the purchaser; otherwise it starts play. Taps on any other avatar do
    /// nothing here.
    /// </summary>
    private void CheckTap(Transform avatar)
    {
        if (_currentSelectedAvatar == avatar)
        {
            if (BuyButton.gameObject.activeSelf)
            {
                _purchaser.Buy();
            }
            else
            {
                Play();
            }
        }

    }

    /// <summary>
    /// CharacterAvatar calls this when an avatar comes within range of the front point. It stores
    /// that avatar as current, updates the labels and the static copies, then shows Buy or Select
    /// depending on ownership.
    /// </summary>
    public void CheckSelectedAvatar(Transform avatar)
    {
        _currentSelectedAvatar = avatar;
        var name = _avatar.GetAvatarName(avatar.name);
        // If the lookup returns null, the labels are left untouched. Names not listed in the
        // switch also leave them untouched, so the previous avatar's text stays on screen.
        if (name != null)
        {
            switch (name)
            {
                case "sun":
                    _name.text = "太 阳";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "apple":
                    _name.text = "苹 果 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "orange":
                    _name.text = "甜 橙 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "strawberry":
                    _name.text = "草 莓 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "tomato":
                    _name.text = "番 茄 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "fox":
                    _name.text = "狐 狸 球";
                    _price.text = "金币*500";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "ladybug":
                    _name.text = "瓢 虫 球";
                    _price.text = "金币*100";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "lion":
                    _name.text = "酷 狮 球";
                    _price.text = "金币*200";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "seal":
                    _name.text = "海 豹 球";
                    _price.text = "金币*500";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "pig":
                    _name.text = "猪 猪 球";
                    _price.text = "金币*100";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "mouse":
                    _name.text = "老 鼠 球";
                    _price.text = "金币*1000";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "tiger":
                    _name.text = "萌 虎 球";
                    _price.text = "金币*200";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "bear":
                    _name.text = "熊 熊 球";
                    _price.text = "金币*100";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "monkey":
                    _name.text = "猴 子 球";
                    _price.text = "金币*200";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "koala":
                    _name.text = "考 拉 球";
                    _price.text = "金币*100";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "puppy":
                    _name.text = "狗 狗 球";
                    _price.text = "金币*100";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "kitten":
                    _name.text = "猫 猫 球";
                    _price.text = "金币*500";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "panda":
                    _name.text = "熊 猫 球";
                    _price.text = "金币*200";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "unicorn":
                    _name.text = "独 角 兽 球";
                    _price.text = "金币*1000";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "chicken":
                    _name.text = "帅 鸡 球";
                    break;
                case "pitchy":
                    _name.text = "棒 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "tenny":
                    _name.text = "网 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "volly":
                    _name.text = "排 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "footy":
                    _name.text = "足 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "snooky":
                    _name.text = "台 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "bowly":
                    _name.text = "保 龄 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "spaldy":
                    _name.text = "篮 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "rock":
                    _name.text = "巨 石";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "earth":
                    _name.text = "地 球";
                    _price.text = "￥6.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "nut":
                    _name.text = "坚 果";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "raspberry":
                    _name.text = "木 莓 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "blueberry":
                    _name.text = "蓝 莓 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "praline":
                    _name.text = "糖 仁 球";
                    _price.text = "￥6.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "bomb":
                    _name.text = "炸 弹 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "magic ball":
                    _name.text = "魔 法 球";
                    _price.text = "￥6.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "disco":
                    _name.text = "舞 会 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "watermelon":
                    _name.text = "西 瓜 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "mango":
                    _name.text = "芒 果 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
                case "lemon":
                    _name.text = "柠 檬 球";
                    _price.text = "￥1.00";
                    _nametext = _name.text;
                    _pricetext = _price.text;
                    break;
            }
        }
        // Ownership is checked with the transform name rather than the looked-up name, which
        // matches the key used in Awake and Buy.
        if (GameStateSingleton.Instance.IsAvatarBought(_currentSelectedAvatar.name))
        {
            BuyButton.gameObject.SetActive(false);
            SelectButton.gameObject.SetActive(true);
        }
        else
        {
            BuyButton.gameObject.SetActive(true);
            SelectButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Records the purchase of the current avatar, swaps Buy for Select and recolors the current
    /// model. The loop matches only when the current avatar is a direct child of this object.
    /// </summary>
    public void Buy()
    {
        GameStateSingleton.Instance.BuyAvatar(_currentSelectedAvatar.name);
        BuyButton.gameObject.SetActive(false);
        SelectButton.gameObject.SetActive(true);

        foreach (Transform avatar in transform)
            if (avatar == _currentSelectedAvatar)
                SetColoredAvatar(avatar.GetComponent<MeshRenderer>());
    }

    /// <summary>
    /// Unlike Buy(), this overload does not record a purchase; it only updates the screen. The
    /// buttons change only when avatarName is the avatar currently shown.
    /// </summary>
    public void Buy(string avatarName)
    {
        if (_currentSelectedAvatar.name == avatarName)
        {
            BuyButton.gameObject.SetActive(false);
            SelectButton.gameObject.SetActive(true);
        }

        foreach (Transform avatar in transform)
            if (avatar == _currentSelectedAvatar)
                SetColoredAvatar(avatar.GetComponent<MeshRenderer>());
    }

    /// <summary>
    /// Recolors every direct child whose name equals name. Several matches are all recolored, and
    /// no match changes nothing.
    /// </summary>
    public void restoreALL(string name)
    {
        foreach (Transform avatar in transform)
            if (avatar.name.Equals(name))
                SetColoredAvatar(avatar.GetComponent<MeshRenderer>());
    }

    /// <summary>
    /// Starts the vignette with no wait, then loads the same gameplay scene as Play.
    /// </summary>
    public void Back()
    {
        SFXControllerScript.Instance.Play("play");
        StartCoroutine(ShowLoaderVigniete(0));
    }

    /// <summary>
    /// Steps run in order. The selector is attached and the choice saved first. OnPlayAvatar then
    /// lets the front CharacterAvatar start turning. Both buttons are hidden so no further buy or
    /// select can start during the one-second wait before the vignette.
    /// </summary>
    public void Play()
    {
        SetSelectedAvatar(_currentSelectedAvatar);
        GameStateSingleton.Instance.SetCurrentAvatar(_currentSelectedAvatar.name);
        OnPlayAvatar();
        Roseta.SetTrigger("Play");
        BuyButton.gameObject.SetActive(false);
        SelectButton.gameObject.SetActive(false);
        StartCoroutine(ShowLoaderVigniete(1));
        SFXControllerScript.Instance.Play("select");
    }

    /// <summary>
    /// Builds a new Material from the renderer's current one and assigns it back, so the shader
    /// swap affects only this avatar.
    /// </summary>
    private void SetColoredAvatar(MeshRenderer renderer)
    {
        Material material = new Material(renderer.material);
        material.shader = _coloredShader;
        renderer.material = material;
    }

    /// <summary>
    /// Uses the same copy-then-swap as SetColoredAvatar; it applies to unbought textured avatars.
    /// </summary>
    private void SetGrayscaleAvatar(MeshRenderer renderer)
    {
        Material material = new Material(renderer.material);
        material.shader = _grayscaleShader;
        renderer.material = material;
    }

    private void SetSelectedAvatar(Transform avatar)
    {
        _selector.AttachTo(avatar);
    }

    /// <summary>
    /// Waits waitForLoad seconds. Each frame after that, the vignette scale moves deltaTime*4 of
    /// the remaining way toward 2. Lerp only approaches 2, so the loop stops at 1.9. Starting from
    /// scale 1, the gap shrinks by about (1 - 4*dt) per frame and reaches 0.1 after roughly
    /// ln(10)/4, about 0.58 s. A scale already at or above 1.9 loads the scene at once.
    /// </summary>
    private IEnumerator ShowLoaderVigniete(int waitForLoad)
    {
        yield return new WaitForSeconds(waitForLoad);
        while (LoaderVigniete.localScale.x < 1.9f)
        {
            LoaderVigniete.localScale = Vector3.Lerp(LoaderVigniete.localScale, Vector3.one * 2f, Time.deltaTime * 4f);
            yield return null;
        }
        SceneManager.LoadScene("gameplay");
    }
}
