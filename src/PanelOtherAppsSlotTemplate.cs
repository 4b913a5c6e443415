/*
 * Fills one list item of the recommended-apps panel from an OtherAppTemplate. Init copies the
 * name, description and cost into text fields, then a coroutine downloads the icon and sets it as
 * a sprite. BtnClick opens the app's link.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 最新优质手游推荐界面子项
/// </summary>
public class PanelOtherAppsSlotTemplate : MonoBehaviour
{
    public Image ImageIcon;
    public Text TextName;
    public Text TextDescription;
    public Text TextCost;
    OtherAppTemplate appTemplate;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(OtherAppTemplate template)
    {
        // A null template is ignored, so BtnClick stays inert.
        if (template == null)
        {
            return;
        }
        appTemplate = template;
        TextName.text = appTemplate.appName;
        TextDescription.text = appTemplate.appDescription;
        TextCost.text = appTemplate.appCost;
        StartCoroutine(LoadImage(SetImage));
    }

        public void BtnClick()
    {
        if (appTemplate != null)
        {
			Application.OpenURL(appTemplate.appURl);
        }
    }

    private IEnumerator LoadImage(Action<Sprite> callback)
    {
        WWW imageURLWWW = new WWW(appTemplate.appIcon);
        yield return imageURLWWW;
        // On error only a log is written and the icon is left unchanged.
        if (imageURLWWW.error != null)
        {
            Debug.LogError("BannerManager Load Image Error" + imageURLWWW.error);
        }
        else if (imageURLWWW.texture != null)
        {
            // Covers the whole texture with its pivot at the bottom-left corner.
            Sprite newSprite = Sprite.Create(imageURLWWW.texture, new Rect(0, 0, imageURLWWW.texture.width, imageURLWWW.texture.height), Vector2.zero);
            callback(newSprite);
        }
        // Disposed whether or not loading succeeded.
        imageURLWWW.Dispose();
    }

    private void SetImage(Sprite sprite)
    {
        ImageIcon.sprite = sprite;
    }
}
