//1.Common 包含枚举,常量，函数，扩展
#region 枚举

/// <summary>
/// 游戏中的摇杆类型
/// </summary>
public enum EJoyType
{
    eNone = 0,                      //无摇杆
    eOnlyMove = 1,                  //只有移动摇杆
    eOnlyRotate = 2,                //只有旋转摇杆
    eMoveRotate = 3,                //移动旋转摇杆
}

public enum ECameraState
{
    Change2Sniper = 0,
    Change2Sniper2 = 1,
    Change2Reset = 2,
    None = 3,
}

/// <summary>
/// 游戏中的animation状态
/// </summary>
public enum EAnimationState
{
    eNone = 0,
    eStand = 1,
    eRun = 2,
    eShoot = 3,
    eDead = 4,
}

/// <summary>
/// 游戏中的AttackType
/// </summary>
public enum EAttackType
{
    eXuliAuto = 0,     //蓄力
    eXuliActive = 1,   //蓄力
    eNormal = 2,       //单发
}

/// <summary>
/// 游戏中的EArenaType(名字 和 数值)
/// 游戏的场景类型
/// </summary>
public enum EArenaType
{
    eNormal = 0,                 // 默认
    eLow = 1,                    // 低速
    eHeigh = 2,                  // 高速
    eHot = 3,                    // 高温
    eDark = 4,                    // 黑暗
    /// <summary>
    /// eALL is not a real arena. It is meant for UI selection.
    /// </summary>
    eALL = 5,                    // 全部场景的枚举，主要用于在UI中
}

//ai状态
public enum EAIState
{
    Patrol = 0,
    Pursuit = 1,
    Escape = 2,
    Stand = 3,
}

public enum EAIType
{
    /// <summary>
    /// The values are declared out of order, so code that compares EAIType works by the numbers and
    /// not by where each name appears.
    /// </summary>
    Heigh = 2,
    Middle = 1,
    Common = 0,
}

internal enum EEatType
{
    /// <summary>
    /// This starts at 1, so the default value 0 is not a named member.
    /// </summary>
    EXP = 1,
    HP = 2,
    EXP2 = 3,
    HP2 = 4,
    SKILL = 5,
    CHEST = 6,
}

/// <summary>
/// 玩家控制的anim状态
/// </summary>
public enum ECommandState
{
    eStand = 0,
    eMove = 1,
    eFight = 2,
}

/// <summary>
/// role的状态
/// </summary>
public enum ERoleState
{
    eArrive = 0,                    //已经到达
    eMove = 1,                      //正在移动
    eFindPath = 2,                  //已经找到路径
    eFindTargetTile = 3,            //重新定向
    eCorrect = 4,                   //矫正逻辑坐标
    eNull = 5,                      //NULL,无状态
    eWaitMove = 6,                  //春播等待移动
    ePrepareMove = 7,               //准备移动
    eAdjust = 8,                    //调整方向状态
    eStartMove = 9,                 //提前大号起跑
}

public enum EArrowState
{
    Enable = 0,                     //启用
    Disable = 1,                    //禁用
}

/// <summary>
/// 箭控制的anim状态
/// </summary>
public enum EArrowControl
{
    Stand = 0,                      //站立状态
    Move = 1,                       //飞向子弹状态
}

internal enum EArrowDirectionType
{
    Forward = 0,                    //飞行中
    ForwardUp = 1,                  //飞行中
    ForwardDown = 2,                //飞行中
    Backward = 3,                   //回飞状态
    Up = 4,                         //站立准备飞行状态
    Down = 5                        //站立准备回飞状态
}

/// <summary>
/// 子弹关联的结点源(source) 和 目标(target)
/// </summary>
public enum ELinkType
{
    GunToArrow = 0,
    BabyToGigant = 1,
    GigantToArrow = 2,
}

public enum EFoodType
{
    Exp = 0,
    HP = 1,
    Chest = 2
}

public enum EDirectionState
{
    Up = 0,
    Down = 1,
    Left = 2,
    Right = 3,
}

public enum EBoomerangState
{
    Forward = 0,
    Backward = 1,
}

internal enum EBabyBoomerangState
{
    None = 0,
    Move = 1,           //移动中
    MoveEnd = 2,         //移动完毕
    Shoot = 3,            //射击状态
}

internal enum EJinGuBangState
{
    None = 0,
    Forward = 1,
    Backward = 2
}

//游戏中的Memory status
public enum ERAM_STATUS
{
    NORMAL = 0,
    WARNING = 1,
    LOW_MEMORY = 2
}
#endregion
