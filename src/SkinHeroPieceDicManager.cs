/*
 * Loads the tab-separated skin piece table from Resources into a list on the shared singleton and
 * answers lookups by piece id or skin id. Each lookup calls the loader, which reads the file only
 * while the list is empty. Rows are deduplicated by piece id, so the first row for a piece wins.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SkinHeroPieceDicManager : Singleton<SkinHeroPieceDicManager> 
{
	public List<SkinHeroPieceDicItem> allSkinHeroPieceDicItem = new List<SkinHeroPieceDicItem>();
	
	public int  Size()
	{
		return allSkinHeroPieceDicItem.Count;
	}
	// 是否存储字典中已经存储该字典项
	public bool HasHaveDicItem(SkinHeroPieceDicItem item)
	{
		for (int i = 0; i < allSkinHeroPieceDicItem.Count; i++)
		{
			if (item.pieceId == allSkinHeroPieceDicItem[i].pieceId)
			{
				return true;
			}
		}
		return false;
	}
	// 存储字典中一项
	public void PutDataItem(SkinHeroPieceDicItem item)
	{
		if (!HasHaveDicItem(item))
		{
			allSkinHeroPieceDicItem.Add(item);
		}
	}
	// 获取所有行数据
	public List<SkinHeroPieceDicItem> GetAllSkinHeroPieceDicItems()
	{
		// A table with no data rows leaves the list empty, so the file is read again on every
		// call.
		if (allSkinHeroPieceDicItem.Count > 0)
		{
			return allSkinHeroPieceDicItem;
		}
		
		string path = "CSV/skin_piece_config";
		TextAsset t = (TextAsset)Resources.Load(path);
		string allData = t.text;
		// 根据换行符分割每一行
		string[] allHang = allData.Split('\n');
		
		// Starting at 1 skips the header row; since lines split only on '\n', a trailing '\r'
		// stays on the last column, which int.Parse accepts as trailing whitespace.
		for (int i = 1; i < allHang.Length; i++)
		{
			if (allHang[i] == string.Empty)
				continue;
			//根据制表符分割每一列
			string[] allLie = allHang[i].Split('\t');
			if (allLie[0] == string.Empty)
				continue;
			//声明SkinHeroPieceDicItem对象
			SkinHeroPieceDicItem dicItem = new SkinHeroPieceDicItem();
			dicItem.skinId = int.Parse(allLie[0]);
			dicItem.pieceId = int.Parse(allLie[1]);
			dicItem.pieceNum = int.Parse(allLie[2]);

			PutDataItem(dicItem);
		}
		
		return allSkinHeroPieceDicItem;
	}
	
	// 获取为pieceId的那一行数据
	public SkinHeroPieceDicItem GetSkinHeroPieceDicItemOfPieceId(int pieceId)
	{
		for (int i = 0; i < GetAllSkinHeroPieceDicItems().Count; i++)
		{
			if (pieceId == GetAllSkinHeroPieceDicItems()[i].pieceId)
			{
				return GetAllSkinHeroPieceDicItems()[i];
			}
		}
		return null;
	}
	// 获取为skinId的那一行数据
	public SkinHeroPieceDicItem GetSkinHeroPieceDicItem(int skinId)
	{
		for (int i = 0; i < GetAllSkinHeroPieceDicItems().Count; i++)
		{
			// Several rows can share a skin id; only the first one loaded is returned.
			if (skinId == GetAllSkinHeroPieceDicItems()[i].skinId)
			{
				return GetAllSkinHeroPieceDicItems()[i];
			}
		}
		return null;
	}
}
