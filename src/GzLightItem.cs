/*
 * Switches a UISprite between two sprite names held on GzLightManager according to a two-state
 * lightType. It also shows or hides the sprite for one state or for both.
 */
using UnityEngine;

public class GzLightItem : MonoBehaviour
{
    public UISprite sprite;
    public int lightType = 0;
    public bool isShow = true;
    public GzLightItem() { }
    /// <summary>
    /// 显示某种类型
    /// </summary>
    /// <param name="type"></param>
    public void showType(int type)
    {
        // Reduces any type to 0 or 1: 5 gives 1, while a negative odd value gives -1, which
        // refresh treats like 1.
        lightType = type % 2;
        refresh();

    }
    /// <summary>
    /// 设置某种类型的图片
    /// </summary>
    public void refresh() {

        if (lightType == 0)
        {

            sprite.spriteName = GzLightManager.Cur_Light_Type1;
        }
        else
        {
            sprite.spriteName = GzLightManager.Cur_Light_Type2;
        }
    }
    public void change()
    {
        // Flips 0 to 1 and 1 to 0.
        lightType++;
        lightType = lightType % 2;
        showType(lightType);
    }
    public void changeShow()
    {
        sprite.enabled = !sprite.enabled;
    }
    public void showYellow()
    {
        sprite.enabled = lightType == 0;
    }
    public void showPurple()
    {
        sprite.enabled = lightType == 1;
    }
    public void showAll()
    {
        sprite.enabled = true;
    }
    public void hideAll()
    {
        sprite.enabled = false;
    }

}
