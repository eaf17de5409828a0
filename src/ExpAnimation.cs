/*
 * Animates an experience bar: every 0.05 s the slider gains 0.07, each full pass but the last
 * wraps from 1 to 0, and the last pass fills to overflow. When done it cancels the repeat, shows
 * the label and snaps the value to overflow, which removes any overshoot, e.g. 0.35 becomes 0.30.
 */
using UnityEngine; 

public class ExpAnimation : MonoBehaviour
{
    public int playNums;
    public float overflow;
    public UISlider mUIslider;
    public UILabel label;
    public ExpAnimation() { }

    public void Play(int nums, float overflow)
    {
        label.gameObject.SetActive(false);
        playNums = nums;
        this.overflow = overflow;
        mUIslider = gameObject.GetComponent<UISlider>();
        InvokeRepeating("OnSecondFunction", 0f, 0.05f);
    }

    public void OverPlay()
    {
        label.gameObject.SetActive(true);

        // Re-fetches the slider, since OverPlay can be called without Play.
        if (mUIslider == null)
        {
            mUIslider = gameObject.GetComponent<UISlider>();
        }

        mUIslider.value = overflow;
    }

    void OnSecondFunction()
    {
        // With nums 0 the first tick finishes the animation at once.
        if (playNums > 0)
        {
            if (playNums == 1)
            {
                if (mUIslider.value < overflow)
                    mUIslider.value += 0.07f;
                else playNums--;
            }
            else
            {
                if (mUIslider.value < 1)
                    mUIslider.value += 0.07f;
                else
                {
                    playNums--;
                    mUIslider.value = 0;
                }
            }
        }
        else
        {
            CancelInvoke("OnSecondFunction");
            OverPlay();
        }

    }
}
