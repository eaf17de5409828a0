/*
 * Drives a collapsible NGUI button panel: one toggle button scales a horizontal group and a
 * vertical group open or shut, and a timer keeps the visible buttons in each group packed without
 * gaps. Start wires the click handler. Each click adds TweenScale components and locks the toggle.
 * RemoveTweenLogic runs when the longer horizontal tween ends, removes both tweens and unlocks the
 * toggle.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControlAllBtns : UnityEngine.MonoBehaviour
{
    public GameObject wbtns;
    public GameObject hbtns;
    public GameObject shirnkBtn;

    public List<GameObject> wButtons;
    public List<GameObject> hButtons;

    // Use this for initialization
    void Start()
    {
        InitUI();
    }
    void InitUI()
    {
        UIEventListener.Get(shirnkBtn).onClick = ClickOpenBtnLogic;
    }
    public void RemoveTweenLogic()
    {
        shirnkBtn.GetComponent<BoxCollider>().enabled = true;
        // Destroying both lets the next click add fresh TweenScale components; the method is bound
        // by name through EventDelegate, so renaming it would stop the toggle from being
        // re-enabled.
        Destroy(wbtns.GetComponent<TweenScale>());
        Destroy(hbtns.GetComponent<TweenScale>());
    }
    float refreshBtnTimer = 0;
    // Update is called once per frame
    void Update()
    {
        refreshBtnTimer += Time.deltaTime;
        // Every half second, and only while at least two horizontal buttons exist, active buttons
        // are re-placed so hidden ones leave no gap: horizontal ones at x = -80, -160, -240 on y =
        // -30, vertical ones at y = -70, -150, -230 on x = 0.
        if (wButtons != null && wButtons.Count >= 2 &&refreshBtnTimer > 0.5f)
        {
            int pp_temp = 0;
            for (int i = 0; i < wButtons.Count; i++)
            {
                if (!wButtons[i].activeSelf)
                {
                    continue;
                }
                wButtons[i].transform.localPosition = new Vector3(-80,-30,0) + new Vector3(-80 * pp_temp,0,0);
                pp_temp++;
            }

            int ppp_temp = 0;
            for (int i = 0; i < hButtons.Count; i++)
            {
                if (!hButtons[i].activeSelf)
                {
                    continue;
                }
                hButtons[i].transform.localPosition = new Vector3(0,-70,0) + new Vector3(0,-80 * ppp_temp,0);
                ppp_temp++;
            }
            refreshBtnTimer = 0;
        }

    }
    /// <summary>
    /// Starts true, so the first click takes the branch that scales the groups up and shows
    /// SmallBtn.
    /// </summary>
    bool isOpen = true;
    private void ClickOpenBtnLogic(GameObject go)
    {
        // Blocks further clicks until RemoveTweenLogic re-enables the collider after the 0.2 s
        // horizontal tween.
        go.GetComponent<BoxCollider>().enabled = false;
        if (isOpen)
        {
            isOpen = false;
            go.GetComponent<UISprite>().spriteName = "SmallBtn";
            wbtns.AddComponent<TweenScale>();
            wbtns.GetComponent<TweenScale>().from = new Vector3(0, 1, 1);
            wbtns.GetComponent<TweenScale>().to = new Vector3(1, 1, 1);
            wbtns.GetComponent<TweenScale>().duration = 0.2f;
            wbtns.GetComponent<TweenScale>().onFinished.Clear();
            wbtns.GetComponent<TweenScale>().onFinished.Add(new EventDelegate(this, "RemoveTweenLogic"));
            hbtns.AddComponent<TweenScale>();
            hbtns.GetComponent<TweenScale>().from = new Vector3(0, 0, 1);
            hbtns.GetComponent<TweenScale>().to = new Vector3(1, 1, 1);
            hbtns.GetComponent<TweenScale>().duration = 0.1f;
            hbtns.GetComponent<TweenScale>().onFinished.Clear();
        }
        else
        {
            isOpen = true;
            go.GetComponent<UISprite>().spriteName = "OpenBtn";
            wbtns.AddComponent<TweenScale>();
            wbtns.GetComponent<TweenScale>().from = new Vector3(1, 1, 1);
            wbtns.GetComponent<TweenScale>().to = new Vector3(0, 1, 1);
            wbtns.GetComponent<TweenScale>().duration = 0.2f;
            wbtns.GetComponent<TweenScale>().onFinished.Clear();
            wbtns.GetComponent<TweenScale>().onFinished.Add(new EventDelegate(this, "RemoveTweenLogic"));
            hbtns.AddComponent<TweenScale>();
            hbtns.GetComponent<TweenScale>().from = new Vector3(1, 1, 1);
            hbtns.GetComponent<TweenScale>().to = new Vector3(0, 0, 1);
            hbtns.GetComponent<TweenScale>().duration = 0.1f;
            hbtns.GetComponent<TweenScale>().onFinished.Clear();
        }
    }
}
