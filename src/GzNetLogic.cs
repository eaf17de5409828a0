/*
 * Singleton that tracks which kinds of upstream update are pending and thins out how often a
 * protocol is sent. The set methods raise flags, which isNeetUpdate reads together. LogicUpdate
 * decides on each call whether to send, and skin and baby updates force the next send through
 * protectedNum.
 */
using System.Net.Sockets;

public class GzNetLogic
{
	//下面是上行的逻辑
    public bool updateOfSkill = false;

    public bool updateOfBaby = false;

    public bool updateOfEat = false;
    
    public bool updateOfStudySkill = false;

    public bool updateOfDamage = false;

    /**
     * 保护次数
     * */
    public int protectedNum = 0;

    public int needSend=0;
    
    public int MAX_BREAK_NUM = 0;




    private GzNetLogic()
    {
        MAX_BREAK_NUM =0;
    }

    private static GzNetLogic instance = null;

    public static GzNetLogic Instance()
    {
        if (instance == null)
        {
            instance = new GzNetLogic();
        }
        return instance;
    }

    /*
     * 表示皮肤需要更新了
     * */
    public void setUpdateOfSkill()
    {
        updateOfSkill = true;
        // Guarantees that the next LogicUpdate returns true, even in the middle of a skip cycle.
        protectedNum = 1;
    }

    public void setUpdateOfStudySkill()
    {
    	updateOfStudySkill = true;
    }

    public void setUpdateOfEat()
    {
    	updateOfEat = true;
    }

    public void setUpdateOfDamage()
    {
    	updateOfDamage = true;
    }

    public void clear()
    {
        updateOfSkill = false;
        updateOfBaby = false;
        updateOfEat = false;
    	updateOfStudySkill = false;
    	updateOfDamage = false;
    }


	/*
	 * 返回true表示需要需要
	 * */
    public bool isNeetUpdate()
    {
        if (updateOfSkill || updateOfBaby || updateOfEat || updateOfStudySkill || updateOfDamage)
        {
            return true;
        }

        return false;
    }
    
    /*
     * 表示宝宝需要更新了
     * */
    public void setUpdateOfBaby()
    {
        updateOfBaby = true;
        protectedNum = 1;
    }


	/*
	 * 返回TRUE表示需要发送协议
	 * */
	public bool LogicUpdate()
	{
		// With MAX_BREAK_NUM at 0, as after construction, or at 1, every call sends.
		if(MAX_BREAK_NUM <= 1)
		{
			return true;
		}
		
		if(protectedNum >0)
		{
			protectedNum --;
			return true;
		}

		// needSend counts up from 1 to MAX_BREAK_NUM minus 1 and then wraps to 0, so one call in
		// every MAX_BREAK_NUM is skipped; with 3, the results run true, true, false.
		needSend ++;
		if(needSend >= MAX_BREAK_NUM)
		{
			needSend = 0;
		}

		return needSend != 0;
	}





	public void subNum()
	{
		MAX_BREAK_NUM--;
		if(MAX_BREAK_NUM <0)
		{
			MAX_BREAK_NUM = 0;
		}
	}

	public void addNum()
	{
		MAX_BREAK_NUM ++;
	}








}
