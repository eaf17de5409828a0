/*
 * Sets up a battle royale round: Awake replaces any Escape instance already registered with
 * GameLogic by this one, and Init builds the tips label and kill board under the UI root and the
 * danger circle under the game UI. The circle stays inactive until StartFog. OnDestroy removes the
 * objects this instance created, stopping the circle's coroutines first. EscapeConfig holds the
 * static shrink schedule that CircleController reads.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class Escape : MonoBehaviour
{
    #region field
    public CircleController circleController;
    public EscapeTipsController escapeTipsController;
    public KillBoardControl killBoradController;

    GameObject circle;
    #endregion


    #region unity methods
    void Awake()
    {
        // Destroying the previous instance runs its OnDestroy, which removes its own circle, tips
        // and kill board before this one registers.
        if (GameLogic.Escape)
        { 
            Destroy(GameLogic.Escape.gameObject); 
        }
        GameLogic.SetEscape(this);

        Init();
    }

    void OnDestroy()
    { 
        if (circleController != null)
        {
            circleController.Stop();
            Destroy(circleController.gameObject);
        }

        if (escapeTipsController != null)
        {
            Destroy(escapeTipsController.gameObject);
        }

        if (killBoradController != null)
        {
            Destroy(killBoradController.gameObject);
        }                
    }
    #endregion


    #region private methods
    void Init()
    {
        var escapeTipsGameObject = NGUITools.AddChild(Singleton<GameValues>.Instance.UIRoot, Resources.Load("prefab/Escape/EscapeTips") as GameObject);
        escapeTipsController = escapeTipsGameObject.GetComponent<EscapeTipsController>();

        var killBoardGameObject = NGUITools.AddChild(Singleton<GameValues>.Instance.UIRoot, Resources.Load("prefab/Escape/killBoard") as GameObject);
        killBoradController = killBoardGameObject.GetComponent<KillBoardControl>();


        // Parented under the game UI with a fixed offset and rotation, then kept hidden until
        // StartFog.
        circle = Instantiate(Resources.Load("Effect/danger")) as GameObject;
        circleController = circle.GetComponent<CircleController>();

        circle.transform.parent = Singleton<GameValues>.Instance.GameUI.transform;
        circle.transform.localPosition = new Vector3(0, 4, 0);
        circle.transform.localRotation = Quaternion.Euler(-90,180,0);
        circle.transform.localScale = Vector3.one;
        circle.SetActive(false);

    }
    #endregion


    #region public methods
    /// <summary>
    /// Has no effect if Init has not created the circle.
    /// </summary>
    public void StartFog()
    {
        if (circle != null)
        {
            circle.SetActive(true);
            circleController.Begin();
        }
    }
    #endregion
}

public class EscapeConfig
{
    /// <summary>
    /// Segment boundaries in seconds after the circle starts, alternating hold and shrink; 13
    /// boundaries give 12 segments over 7 stages.
    /// </summary>
    public static int[] escapeTime = new int[13] {0, 45, 60, 100, 110, 150, 160, 200, 210, 250, 255, 300, 310};
    /// <summary>
    /// Indexed by stage + 1: entry i is the shrink duration into somkeRadius[i], and it matches the
    /// length of the shrink segment before it, e.g. 60-45 = 15.
    /// </summary>
    public static int[] somkeTweenTime = new int[7] { 0, 15, 10, 10, 10, 5,10 };
    public static float[] somkeRadius = new float[7] { 90, 50, 35, 25, 15, 8, 0 };
    public static int[] countDownTime = new int[6] { 45, 40, 40, 40, 40, 45 }; 

	public static float smokeStartRadius = 90;
	public static float smokeEndRadius = 0;

    /// <summary>
    /// Null until assigned; EscapeTipsController checks for that.
    /// </summary>
    public static List<ToxicSmogInfo> toxicSmogInfos;
}
