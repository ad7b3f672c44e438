/*
 * Runs a ten-light toggle puzzle: clicking one of ten copy buttons flips the lit state of its
 * paired light, and the puzzle counts as solved when exactly the lights at indexes 1, 3, 7 and 9
 * are lit. Clicks arrive as ChipMouseDown messages, are resolved to a control by name and passed
 * to PushBtn, which toggles the light and re-checks through the inherited CheckSolve. DoCheckSolve
 * switches every light off when four or more are lit in a wrong pattern.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using URSECore;

public class Loc041zoom2Actions : MGActions {

	#region variables
	
	Hashtable _saved;
	
	/// <summary>
	/// Index i pairs a clickable copy button with the light it toggles, so both arrays are filled
	/// in the same order (B1Copy with B1, B2Copy with B2, and so on).
	/// </summary>
	BaseMasterInterfaceControl[]	_btnArr =  new BaseMasterInterfaceControl[10];
	BaseMasterInterfaceControl[]	_onArr =  new BaseMasterInterfaceControl[10];
	/// <summary>
	/// Zero-based indexes of the lights that must be lit, kept ascending, so they mean B2, B4, B8
	/// and B10; DoCheckSolve compares against this list position by position.
	/// </summary>
	List<int>	_doneList = new List<int>{1,3,7,9};
	
	bool myDebug = true;
	
	#endregion
	
	#region Builtin	
	
	protected override void DoOnEnable()
	{
		Msg.AddListener(gameObject, "ChipMouseDown", ChipMouseDown);
	}
	
	protected override void DoOnDisable()
	{
		Msg.RemoveListener(gameObject, "ChipMouseDown", ChipMouseDown);
	}
	
	protected override void DoAwake()
	{
		timeBeforeLocationSolved = 1f;
		_btnArr[0] = windowControl.GetInterfaceControl("B1Copy");
		_btnArr[1] = windowControl.GetInterfaceControl("B2Copy");
		_btnArr[2] = windowControl.GetInterfaceControl("B3Copy");
		_btnArr[3] = windowControl.GetInterfaceControl("B4Copy");
		_btnArr[4] = windowControl.GetInterfaceControl("B5Copy");
		_btnArr[5] = windowControl.GetInterfaceControl("B6Copy");
		_btnArr[6] = windowControl.GetInterfaceControl("B7Copy");
		_btnArr[7] = windowControl.GetInterfaceControl("B8Copy");
		_btnArr[8] = windowControl.GetInterfaceControl("B9Copy");
		_btnArr[9] = windowControl.GetInterfaceControl("B10Copy");
		_onArr[0] = windowControl.GetInterfaceControl("B1");
		_onArr[1] = windowControl.GetInterfaceControl("B2");
		_onArr[2] = windowControl.GetInterfaceControl("B3");
		_onArr[3] = windowControl.GetInterfaceControl("B4");
		_onArr[4] = windowControl.GetInterfaceControl("B5");
		_onArr[5] = windowControl.GetInterfaceControl("B6");
		_onArr[6] = windowControl.GetInterfaceControl("B7");
		_onArr[7] = windowControl.GetInterfaceControl("B8");
		_onArr[8] = windowControl.GetInterfaceControl("B9");
		_onArr[9] = windowControl.GetInterfaceControl("B10");
	}
	
	#endregion
	
	#region main

	#region события
	
	void ChipMouseDown(object paramHash)
	{
		Hashtable hash = paramHash as Hashtable;
		if (hash == null)
        	return;
	
		BaseControl sender = (BaseControl)hash["Sender"];
        if (sender == null)
        	return;
		
		string curName = sender.iName;		
		BaseMasterInterfaceControl curObj = windowControl.GetInterfaceControl(curName);
		
		PushBtn(curObj);	
	}	

	/// <summary>
	/// Событие нажатия на фишку
	/// </summary>
	void PushBtn(BaseMasterInterfaceControl btn)
	{				
		// The clicked control is matched by reference against the copy buttons; any control
		// outside this array, such as a light itself, toggles nothing.
		for (int i=0; i<_btnArr.Length; i++)		
		{
			if (_btnArr[i] == btn)
			{
				_onArr[i].ChangeEnabled(!_onArr[i].interfaceEnabled,false,false, true,true);
				CheckSolve();
			}
		}		
	}

	#endregion
	
	#region сохранение в конфиг
	
	protected override void DoSetFromConfig(Hashtable miniGameSaved) 
	{
		if (miniGameSaved != null)
		{
			_saved = miniGameSaved;
		}
	}
	
	protected override void DoSaveToConfig(Hashtable miniGameSaved) 
	{
		miniGameSaved = _saved;
	}
	
	
	#endregion
	
	#region проверка выполнения
	
	protected override bool DoCheckSolve()
	{
		bool res = true;
		List<int> tmpList = new List<int>();
		// Indexes are collected in ascending order, which is what lets the element-wise comparison
		// against the ascending _doneList work.
		for (int i=0; i<_onArr.Length; i++)		
		{
			if (_onArr[i].interfaceEnabled)
				tmpList.Add(i);
		}
		
		if (tmpList.Count !=_doneList.Count)
		{
			res=false;
		}
		else
		{
			for (int i=0; i<tmpList.Count; i++)		
			{
				if (tmpList[i] != _doneList[i])
				{
					res = false;				
				}
			}			
		}
		
		// Example: lights 0, 1, 3 and 7 lit give four indexes that differ from the target at
		// position 0, so every light is switched off; only lights 1 and 3 lit fail the count check
		// but stay lit.
		if ((tmpList.Count >=4) && !res)
		{
			foreach (BaseMasterInterfaceControl onObj in _onArr)
			{
				onObj.ChangeEnabled(false,false,false, true,true);
			}
		}
		
		if (res)
		{
			if(Stat.isDebug && myDebug) Debug.Log("Решено!");
		}
		else
		{
			if(Stat.isDebug && myDebug) Debug.Log("НЕ Решено!");
		}
		return res;
	}
	
	#endregion
	
	#endregion
	
}
