/*
 * Flips a skin card between its front and back faces using a scale tween in two halves. Start
 * wires the clicks: the card itself and front/info use TurnItemButtonCallBack, and
 * front/info_christmas uses TurnItemButtonCallBack1. A click squashes the x scale from 1 to 0.
 * TurnAniCallBack then swaps the active face, moves the name label and expands x back to 1.
 */
using UnityEngine;

public class skinItemAni : MonoBehaviour {
    void Start()
    {
        GameObject frontInfo = transform.FindChild("front").FindChild("info").gameObject;
        GameObject christmasInfo = transform.FindChild("front").FindChild("info_christmas").gameObject;
        UIEventListener.Get(this.gameObject).onClick = TurnItemButtonCallBack;   //添加监听方法
        UIEventListener.Get(frontInfo).onClick = TurnItemButtonCallBack;   //添加监听方法
        UIEventListener.Get(christmasInfo).onClick = TurnItemButtonCallBack1;   //添加监听方法
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void TurnItemButtonCallBack(GameObject obj)
    {
        // Ignores clicks mid-flip, while x is below 1 and y is above 0.
        if (this.transform.localScale.x < 1 && this.transform.localScale.y > 0)
        {
            return;
        }
      

      

        // A click on the card itself flips it only while the back is showing; from the front, only
        // the info child starts a flip.
        if (obj.name != "info")
        {
            bool forType = this.transform.FindChild("front").gameObject.activeSelf;
            if (forType) 
            {
                return;
            }
        }
            

        TweenScale tw = this.transform.GetComponent<TweenScale>();
        tw.enabled = true;
        tw.from = new Vector3(1,1,1);
        tw.to = new Vector3(0,1,1);
        // TurnAniCallBack runs when the squash ends at x = 0.
        tw.SetOnFinished(TurnAniCallBack);
        tw.ResetToBeginning();

    }

    public void TurnItemButtonCallBack1(GameObject obj)
    {
        if(this.transform.localScale.x<1&&this.transform.localScale.y>0){
           return;
        }
      

      

        // Same rule as TurnItemButtonCallBack, with info_christmas as the child allowed to flip
        // the card from the front.
        if(obj.name!="info_christmas"){
            bool forType = this.transform.FindChild("front").gameObject.activeSelf;
            if(forType){ 
                  return;
            }
        }


        TweenScale tw = this.transform.GetComponent<TweenScale>();
        tw.enabled = true;
        tw.from = new Vector3(1,1,1);
        tw.to = new Vector3(0,1,1);
        tw.SetOnFinished(TurnAniCallBack);
        tw.ResetToBeginning();

    }

    public void TurnAniCallBack()
    {
        // Returns at full width, so only the end of the squash half swaps faces.
        if (this.transform.localScale.x >= 1)
        {
            return;
        }

        TweenScale tw = this.transform.GetComponent<TweenScale>();
        tw.from = new Vector3(0, 1, 1);
        tw.to = new Vector3(1, 1, 1);
        tw.enabled = true;
        // Clearing the finish callback stops the expand half from calling this method again.
        tw.onFinished.Clear();
        tw.ResetToBeginning();
        bool forType = this.transform.FindChild("front").gameObject.activeSelf;
        Transform name = this.transform.FindChild("name");

        // forType holds the face state before the swap. Leaving the front puts the name at x 0 for
        // the back, and returning to the front puts it at -25.
        name.localPosition = new Vector3(forType ? 0:-25, name.localPosition.y, name.localPosition.z);
        this.transform.FindChild("front").gameObject.SetActive(!forType);
        this.transform.FindChild("back").gameObject.SetActive(forType);
    }
}
