/*
 * Collects counters for network send and receive traffic and turns them into a text report.
 * GzNetData is a lazily created singleton that callers feed through the put methods. Each sent
 * system is a GzNetDataSystem holding a list of string items; it goes into allSystem and, when its
 * list is not empty, also into allEffectiveSystem. Received payloads and the receive-step markers
 * go into their own lists. setStart and setEnd stamp tick times, and getMessage divides the counts
 * by the elapsed whole seconds to report per-second rates.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

public class GzNetBattleData
{
	public int heroCount;
	public int pointCount;
	public int spikesCount;
	public int circularCount;
	public int toxicCount;
	//手动计算长度
	public int protocol_data_len;
	public void clear()
	{

		protocol_data_len = 0;
		heroCount = 0;
		pointCount = 0;
		spikesCount = 0;
		circularCount = 0;
		toxicCount = 0;
		protocol_data_len = 0;

	}

	/// <summary>
	/// Plain text summary of the battle counters, used for logging.
	/// </summary>
	public string getMessage()
	{
		return "英雄数: "+heroCount+" 点点数: "+pointCount+"  尖刺: "+spikesCount+" 圆锯: "+circularCount +" 毒: "+toxicCount+" 协议长度 "+protocol_data_len;
	}
}

public class GzNetDataItem
{
	public string str="";
	public byte[] arrayData = new byte[0];
}


public class GzNetDataSystem
{
	public string systemType="";
	public List<GzNetDataItem> list = new List<GzNetDataItem>();
	/// <summary>
	/// A count the caller sets separately from list; printMessage reports both so the two can be
	/// compared.
	/// </summary>
	public int dataCount=0;

	public GzNetDataSystem(string systemType)
	{
		this.systemType = systemType;
	}

	public void addString(string str)
	{
		GzNetDataItem item = new GzNetDataItem();
		item.str = str;
		list.Add(item);
	}

	public void printMessage()
	{
		StringBuffer sf = new StringBuffer();

		sf.append(systemType);

		sf.append("共有"+dataCount+"个消息");
		
		sf.append("实发"+list.Count+"个消息");
		// Each item's string is appended with its index, and the whole text is logged as an error
		// only when at least one item exists.
		for(int i=0;i<list.Count;i++)
		{
			sf.append("第"+i+"个是"+list[i].str);
		}

		//测试屏打印
		if(list.Count > 0)
			UnityEngine.Debug.LogError(sf.getMessage());
	}

}



public class GzNetData
{
    public long startTime;
    public long endTime;
    public List<GzNetDataSystem> allSystem = new List<GzNetDataSystem>();
    public List<GzNetDataSystem> allEffectiveSystem = new List<GzNetDataSystem>();//所有有效的系统
    public List<GzNetDataSystem> allTrueSendSystem = new List<GzNetDataSystem>();//所有真实发送的系统
    public List<GzNetDataSystem> allDiscard = new List<GzNetDataSystem>();//所有丢失的系统

    public int frontSec = 0;//前一秒
    public bool isStart = false;//是否打开连接

    public List<GzNetDataItem> allReceiveSystem = new List<GzNetDataItem>();
    public List<GzNetDataItem> allReceiveSystemFirstLogic = new List<GzNetDataItem>();
    public List<GzNetDataItem> allReceiveSystemSecondLogic = new List<GzNetDataItem>();
    public List<GzNetDataItem> allReceiveDiscard = new List<GzNetDataItem>();

    //一次性收到2个了
    public int receive2Count = 0;

    public int receive3Count = 0;

    public int receive4Count = 0;

    public int receive5Count = 0;

    /*
     * 表示一次收到了2个以上的
     * */
    public int receiveOtherCount = 0;

    public GzNetBattleData battleData = new GzNetBattleData();

    private static GzNetData instance = null;

    /// <summary>
    /// Created on the first call and never replaced; clearStart empties its lists instead.
    /// </summary>
    public static GzNetData getInstance()
    {
        if (instance == null)
        {
            instance = new GzNetData();
        }
        return instance;
    }

    /*
     * 设置开启连接
     * */
    public void setStart()
    {
        // Repeated calls while started keep the first start time; only clearStart re-arms it.
        if(isStart)
        {
            return ;
        }

        startTime = DateTime.Now.Ticks;
        isStart = true;
    }

    /*
     * 设置清空连接并清空数据
     * */
    public void clearStart()
    {
        // Resets the lists and counters but leaves startTime, endTime, frontSec and battleData as
        // they are.
        isStart = false;
        allTrueSendSystem.Clear();

        allSystem.Clear();
        allEffectiveSystem.Clear();
        allDiscard.Clear();
        allReceiveSystem.Clear();
        allReceiveSystemFirstLogic.Clear();
        allReceiveSystemSecondLogic.Clear();
        allReceiveDiscard.Clear();

        receive2Count = 0;
        receive3Count = 0;
        receive4Count = 0;
        receive5Count = 0;
        receiveOtherCount = 0;
    }

    public void setEnd()
    {
        
        endTime = DateTime.Now.Ticks;
    }


	public float getAllTime()
	{
		// A tick is 100 nanoseconds, so dividing by 10,000,000 gives seconds. The division is done
		// on longs and truncates before the float conversion; for example, 25,000,000 ticks give
		// 2, not 2.5.
		return (endTime-startTime)/1000/10000;
	}
	
	public int getAllTimeOfInt()
	{
		return (int)(getAllTime());
	}
	
	public int getAllSendCount()
	{
		return allSystem.Count;
	}

	public int getAllReceiveCount()
	{
		return allReceiveSystem.Count;
	}


	public int getAllReceiveSystemFirstLogic()
	{
		return allReceiveSystemFirstLogic.Count;
	}

	/// <summary>
	/// These markers carry no data; only their count is reported.
	/// </summary>
	public void putAllReceiveSystemFirstLogic()
	{
		GzNetDataItem item = new GzNetDataItem();
		allReceiveSystemFirstLogic.Add(item);
	}

	public void putAllReceiveSystemSecondLogic()
	{
		GzNetDataItem item = new GzNetDataItem();

		allReceiveSystemSecondLogic.Add(item);

	}

	public void putAllReceiveDiscard()
	{
		GzNetDataItem item = new GzNetDataItem();
		
		allReceiveDiscard.Add(item);
		
	}

    /*
     * 记录收发了多少个
     * */
    public void putReceiveSystem(byte[] arrayData)
	{
		GzNetDataItem item = new GzNetDataItem();
		item.arrayData = arrayData;
		allReceiveSystem.Add(item);
	}

	public string getMessage()
	{
		StringBuffer bufferMessage = new StringBuffer();

		bufferMessage.append("共经过时间"+getAllTime()+"秒");
		bufferMessage.append(" 执行发送次数"+getAllSendCount()+"次");
		
		bufferMessage.append(" 发送"+getAllEffectiveCount()+"条有效");
		
		// An int count is divided by a float, so when less than one second has elapsed the divisor
		// is zero and the rate prints as Infinity, or NaN for a zero count. Only this rate and the
		// received rate are rounded to two places.
		float result = getAllEffectiveCount()/getAllTime();
		result = (float)Math.Round(result,2);
		bufferMessage.append("平均每秒应发"+result+ "个");

		
		bufferMessage.append("真实发送"+getAllTrueSendCount()+"条");
		result = getAllTrueSendCount()/getAllTime();
		bufferMessage.append("平均每秒真发"+result+ "个");
		

		
		bufferMessage.append("真实丢失"+getAllDiscardCount()+"条");
		result = getAllDiscardCount()/getAllTime();
		bufferMessage.append("平均每秒丢"+result+ "个");

		bufferMessage.append();
		
		bufferMessage.append("接收逻辑为"+allReceiveSystemFirstLogic.Count+"次");
		
		bufferMessage.append("接收第二步为"+allReceiveSystemSecondLogic.Count+"次");
		
		bufferMessage.append("不接收的次数"+allReceiveDiscard.Count+"次");
		
		bufferMessage.append("实际接收"+getAllReceiveCount());
		result = getAllReceiveCount()/getAllTime();
		result = (float)Math.Round(result,2);
		bufferMessage.append("平均每秒接收"+result+ "个");

		bufferMessage.append("同时接收2条的为"+receive2Count);

		bufferMessage.append("同时接收3条的为"+receive3Count);

		bufferMessage.append("同时接收4条的为"+receive4Count);

		bufferMessage.append("同时接收5条的为"+receive5Count);

		bufferMessage.append("同时接收多条的为"+receiveOtherCount);

		return bufferMessage.getMessage();
	}


    /*
	 * 表示发送了一个系统
	 * */
    public void putSystem(GzNetDataSystem system)
	{

		allSystem.Add(system);

		// A system counts as effective only when it carries at least one item.
		if(system.list.Count>0)//表示确实是存在的，不多不少正好相等,并且有意义才能录取
		{
			allEffectiveSystem.Add(system);
		}
	}

	public void putSystemOfTrueSend(GzNetDataSystem system)
	{

		allTrueSendSystem.Add(system);
	}
	
	public int getAllEffectiveCount()
	{
		return allEffectiveSystem.Count;
	}

	public int getAllTrueSendCount()
	{
		return allTrueSendSystem.Count;
	}
	
	public void putSystemOfDiscard(GzNetDataSystem system)
	{
		allDiscard.Add(system);
	}
	
	public int getAllDiscardCount()
	{
		return allDiscard.Count;
	}

	public void update()
	{

		// Stores the elapsed whole seconds in frontSec once that value changes, and does nothing
		// else.
		if(getAllTimeOfInt() == frontSec)
		{
			return ;
		}
		frontSec = getAllTimeOfInt();

	}
}
