/*
 * Runs a sliding-coin puzzle in which five typed coins sit on six places joined by a fixed graph
 * of ways, and clicking a coin slides it into an adjacent empty place. DoAwake builds the places
 * from the coins' editor positions, links them with ways and shuffles the coins through
 * PutCoinToStart. ChipMouseDown starts the PutChip coroutine, which updates occupancy at once,
 * tweens the coin along the way's waypoints with a length-based time, then snaps it and checks the
 * solve. The puzzle counts as solved when every coin stands on a place of its own type, and coin
 * positions are saved and restored as strings under one config key.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;
using URSECore;

public class Loc042Actions : MGActions 
{
	#region const

	/// <summary>
	/// Types that coins and places are matched on; none marks the spare place that no coin belongs
	/// to.
	/// </summary>
	public enum coinType 
	{
		bow,
		sword,
		ax,
		none
	};

	#endregion

	#region variables

	bool _coinMove = false;
	
	GameObject _objSoundMove;
	 
	Hashtable _saved;

	/// <summary>
	/// Pos is the logical position that tells which place a coin occupies; SetPos also moves the
	/// object, while PutChip changes only Pos and leaves moving the object to the tween and the
	/// final snap.
	/// </summary>
	public class Coin
	{
		public coinType type;
		public Vector3 Pos;
		public BaseMasterInterfaceControl obj;
		
		public Coin(BaseMasterInterfaceControl newObj, Vector3 curPos, coinType curType)
		{
			obj = newObj;
			Pos = curPos;
			type = curType;
		}
		
		public void SetPos(Vector3 newPos)
		{
			Pos = newPos;
			obj.gameObject.transform.localPosition = newPos;
		}
	}
	
	List<Coin> _listCoin = new List<Coin>();

	/// <summary>
	/// A move to the place at Pos with optional intermediate waypoints; a level above zero replaces
	/// the z of the tween's end point with that value.
	/// </summary>
	public class Way
	{
		public Vector3 Pos;
		public List<Vector3> path = new List<Vector3>();
		public float level;
		
		public Way(Vector3 curPos, float lvl = 0)
		{
			Pos = curPos;
			level = lvl;
		}

		public Way(Vector3 curPos, Vector3[] curPath,float lvl = 0)
		{
			Pos = curPos;
			level = lvl;
			path.AddRange(curPath);
		}
	}

	/// <summary>
	/// Places are identified by Pos alone, since coins and ways refer to a place by comparing
	/// positions, so no two places may share a position.
	/// </summary>
	public class Place
	{
		public Vector3 Pos;
		public coinType type;
		public bool isEmpty = false;
		public List<Way> listWay = new List<Way>();
		
		public Place(Vector3 curPos, coinType curType)
		{
			Pos = curPos;
			type = curType;
		}
		
		public void AddWay(Way way)
		{
			listWay.Add(way);
		}
	}

	List<Place> _listPlace = new List<Place>();

	/// <summary>
	/// Used as z values for way levels, with the waypoints of those ways set one unit above or
	/// below them.
	/// </summary>
	float _l1 = 890f;
	float _l2 = 880f;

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
		// Separate object used only as the handle for starting and stopping the move sound.
		_objSoundMove = new GameObject("SoundMove");

		windowControl = (BaseWindowControl)gameObject.GetComponent(typeof(BaseWindowControl));
		BaseMasterInterfaceControl curCoinObj;
		Coin curCoin;
		Place curPlace;
		// Places 0 to 4 take the coins' own editor positions and types: Coin1 and Coin4 are bows,
		// Coin3 and Coin5 swords, Coin2 an axe, so each coin's editor spot is also a target for
		// its type.
		for (int i=1; i<6; i++)
		{
			curCoinObj = windowControl.GetInterfaceControl("Coin"+i);
			Vector3 curPos = curCoinObj.gameObject.transform.localPosition;
			coinType curType = coinType.ax;
			if ((i==1) || (i==4))
				curType = coinType.bow;
			else if ((i==3) || (i==5))
				curType = coinType.sword;
			curCoin = new Coin(curCoinObj, curPos, curType);
			_listCoin.Add(curCoin);
			curPlace = new Place(curPos, curType);
			_listPlace.Add(curPlace);
		}
		curCoinObj = windowControl.GetInterfaceControl("CoinHide");
		// Place 5, at the CoinHide position, is the spare spot; with six places and five coins on
		// distinct places, one place is empty.
		_listPlace.Add(new Place(curCoinObj.gameObject.transform.localPosition,coinType.none));
		_listPlace[5].isEmpty = true;

		// The links run 0 to 1, 2, 3; 1 to 0, 2, 4; 2 to 0, 1, 5; 3 to 0, 4, 5; 4 to 1, 3, 5; 5 to
		// 2, 3, 4, each listed from both ends; ways without a path move straight.
		Vector3[] curPath = {new Vector3(713f, 560f, _listPlace[1].Pos.z)};
		_listPlace[0].AddWay(new Way(_listPlace[1].Pos,curPath,0));
		curPath = new Vector3[]{new Vector3(566f, 528f, _listPlace[2].Pos.z)};
		_listPlace[0].AddWay(new Way(_listPlace[2].Pos,curPath,0));
		curPath = new Vector3[]{
			new Vector3(626f, 426f, _l2 + 1f), 
			new Vector3(473f, 442f, _l2 + 1f), 
			new Vector3(378f, 453f, _l2 + 1f)
		};
		_listPlace[0].AddWay(new Way(_listPlace[3].Pos,curPath,_l2));
		_listPlace[1].AddWay(new Way(_listPlace[0].Pos));
		_listPlace[1].AddWay(new Way(_listPlace[2].Pos));
		curPath = new Vector3[]{
			new Vector3(608.5f, 602.5f, _l1 + 1f), 
			new Vector3(569, 523.5f,_l1 + 1f), 
			new Vector3(500, 437, _l1 + 1f), 
			new Vector3(437, 347, _l1 + 1f)
		};
		_listPlace[1].AddWay(new Way(_listPlace[4].Pos, curPath, _l1));
		_listPlace[2].AddWay(new Way(_listPlace[0].Pos));
		_listPlace[2].AddWay(new Way(_listPlace[1].Pos));
		curPath = new Vector3[]{
			new Vector3(398, 627, _l2 - 1f), 
			new Vector3(412, 589, _l2 - 1f), 
			new Vector3(423, 527, _l2 - 1f), 
			new Vector3(469, 456, _l2 - 1f), 
			new Vector3(531, 403, _l2 - 1f),			
			new Vector3(583, 352, _l2 - 1f)
		};
		_listPlace[2].AddWay(new Way(_listPlace[5].Pos, curPath, _l2));
		curPath = new Vector3[]{
			new Vector3(378f, 453f, _l2 + 1f), 
			new Vector3(473f, 442f, _l2 + 1f), 
			new Vector3(595.5f, 423f, _l2 + 1f)
		};
		_listPlace[3].AddWay(new Way(_listPlace[0].Pos, curPath, _l2));
		_listPlace[3].AddWay(new Way(_listPlace[4].Pos));
		_listPlace[3].AddWay(new Way(_listPlace[5].Pos));
		curPath = new Vector3[]{
			new Vector3(407, 258, _l1 + 1f), 
			new Vector3(437, 347, _l1 + 1f), 
			new Vector3(500, 437, _l1 + 1f), 
			new Vector3(569, 523.5f, _l1 + 1f)
		};
		_listPlace[4].AddWay(new Way(_listPlace[1].Pos, curPath, _l1));
		_listPlace[4].AddWay(new Way(_listPlace[3].Pos));
		_listPlace[4].AddWay(new Way(_listPlace[5].Pos));
		curPath = new Vector3[] {
			new Vector3(583, 352,_l2 - 1f), 
			new Vector3(531, 403, _l2 - 1f), 
			new Vector3(469,456, _l2 - 1f), 
			new Vector3(423, 527, _l2 - 1f)
		};
		_listPlace[5].AddWay(new Way(_listPlace[2].Pos, curPath, _l2));
		_listPlace[5].AddWay(new Way(_listPlace[3].Pos));
		_listPlace[5].AddWay(new Way(_listPlace[4].Pos));

		PutCoinToStart();
	}
	
	#endregion
	
	#region main
	
	void PutCoinToStart()
	{
		// Start layout: bow coin 0 on axe place 1, axe coin 1 on bow place 0, sword coin 2 on
		// sword place 4, bow coin 3 on sword place 2, sword coin 4 on bow place 3, so one coin
		// starts correct and place 5 is empty.
		_listCoin[0].SetPos(_listPlace[1].Pos);
		_listCoin[1].SetPos(_listPlace[0].Pos);
		_listCoin[2].SetPos(_listPlace[4].Pos);
		_listCoin[3].SetPos(_listPlace[2].Pos);
		_listCoin[4].SetPos(_listPlace[3].Pos);
		// Occupancy is recomputed because SetPos moves coins without touching any isEmpty flag.
		CheckPlaces();
	}

	/// <summary>
	/// Route length runs from from.Pos through the waypoints of each way from 'from' whose target
	/// is to.Pos, then to to.Pos; with no matching way it is the straight-line distance, and a null
	/// place gives 0.
	/// </summary>
	float GetDist(Place from, Place to)
	{
		float res = 0;
		if ((from == null) || (to == null))
			return res;

		List<Vector3> tmpList = new List<Vector3>();
		Vector3 destPos = to.Pos;
		if (from.listWay.Count > 0)
		{
			foreach (Way way in from.listWay)
			{
				if (way.Pos == to.Pos)
				{
					tmpList.AddRange(way.path);
				}
			}
		}
		tmpList.Add(destPos);

		Vector3 preVect = from.Pos;
		for (int i=0; i<tmpList.Count; i++)
		{
			res += Vector3.Distance(preVect, tmpList[i]);
			preVect = tmpList[i];
		}
		return res;
	}

	float GetMoveTime(Place from, Place to)
	{
		float speed = 1.0f;
		float curDist = GetDist(from, to);
		// Times are scaled so the route from place 0 to place 1, through its one waypoint, takes
		// speed seconds; a route twice as long takes 2 seconds.
		float fullDist =  GetDist(_listPlace[0], _listPlace[1]);
		float res = curDist * speed / fullDist;
		return res;
	}

	IEnumerator PutChip(BaseMasterInterfaceControl obj)
	{
		float moveTime = 2f;
		bool coinMoved = false;
		
		Coin curCoin = _listCoin.Find(el => el.obj == obj);
		
		if (curCoin != null)
		{
			Vector3 curPosStart = curCoin.Pos;
			
			Vector3 tmpVect = new Vector3();
			
			Place curPlace = _listPlace.Find(el => el.Pos == curPosStart);
			
			Place newPlace = null;
			Way newWay = null;
			// Only the first empty neighbour is taken; if none is empty, newPlace holds the last
			// neighbour checked and the move is skipped below.
			foreach (Way way in curPlace.listWay)
			{
				newPlace = _listPlace.Find(el => el.Pos == way.Pos);
				if (newPlace.isEmpty)
				{
					newWay = way;
					break;
				}
			}		

			if (newPlace.isEmpty)
			{
				// A leveled way ends the tween at the way's level as z instead of the place's own
				// z; the snap after the wait restores the place's real position.
				if (newWay.level>0f)				{
					tmpVect = new Vector3(newPlace.Pos.x, newPlace.Pos.y, newWay.level);
				}
				else				{
					tmpVect = newPlace.Pos;
				}
				List<Vector3> path = new List<Vector3>();
				path.AddRange(newWay.path);
				path.Add(tmpVect);
				
				SoundMgr.PlaySound(_objSoundMove, windowControl.iName+"/MoveCoin", true, true, 999f, false);

				// _coinMove makes ChipMouseDown ignore further clicks until this move ends.
				_coinMove = true;
				coinMoved = true;
				moveTime = GetMoveTime(curPlace, newPlace);
				// The path always ends with tmpVect, so more than one point means waypoints exist
				// and a path tween is needed; a single point is a straight move.
				if (path.Count > 1)
				{
					iTween.MoveTo(
						obj.gameObject, 
						iTween.Hash(
						"isLocal", true, 
						"path", path.ToArray(), 
						"easetype", iTween.EaseType.easeOutQuad, 
						"time", moveTime
						)
						);
				}
				else
				{
					iTween.MoveTo(
						obj.gameObject, 
						iTween.Hash(
						"isLocal", true, 
						"position", tmpVect, 
						"easetype", iTween.EaseType.easeOutQuad, 
						"time", moveTime
						)
						);
				}

				// Logical state changes at once, before the tween finishes, so the saved config
				// and occupancy already show the coin in its new place.
				curPlace.isEmpty = true;
				newPlace.isEmpty = false;
				curCoin.Pos = newPlace.Pos;
				SaveToConfig();
			}
			
			// If no neighbour was empty, nothing moves and this waits the default 2 seconds; only the
			// coroutine that moved a coin ends the move, so a click on a coin that can move meanwhile
			// keeps its own stop, snap and solve check.
			yield return new WaitForSeconds(moveTime + 0.01f);
			if (coinMoved)
			{
				SoundMgr.StopSound(_objSoundMove);
				curCoin.obj.gameObject.transform.localPosition = curCoin.Pos;
				CheckSolve();
				_coinMove = false;
			}
		}
	}
	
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

		if(Stat.isDebug && myDebug) Debug.Log("клик по="+curName);
		
        // Clicks are ignored when the name lookup fails, a coin is already moving, or the control
        // is not one of the coins.
        if (curObj && !_coinMove && _listCoin.Exists(el => el.obj == curObj))
		{
			StartCoroutine(PutChip(curObj));
		}
	}	

	
	#endregion
	
	#region сохранение в конфиг
	
	protected override void DoSetFromConfig(Hashtable miniGameSaved) 
	{
		if (miniGameSaved != null)
		{
			_saved = miniGameSaved;
			// Positions are restored only when a saved hash is supplied; otherwise the start
			// layout from DoAwake stays.
			GetSavedPos();
		}
	}
	
	protected override void DoSaveToConfig(Hashtable miniGameSaved) 
	{
		SetSavedPos();
		
		miniGameSaved = _saved;
	}
	
	#endregion
	
	#region проверка выполнения
	
	protected override bool DoCheckSolve()
	{
		bool res = false;
		int correctCount = 0;
		// A coin counts only on a place of its own type, and place 5 has type none so it never
		// counts; the start layout gives 1 of 5, which is unsolved.
		foreach (Place pl in _listPlace)
		{
			Coin curCoin = _listCoin.Find(el => el.Pos == pl.Pos);
			if ((curCoin != null) && (pl.type == curCoin.type))
			{
				correctCount++;
			}
		}
		if (correctCount == _listCoin.Count)
		{
			res = true;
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
	
	/// <summary>
	/// Rebuilds every isEmpty flag from coin positions, which is needed after jumps that bypass
	/// PutChip, such as the start layout or a restored save.
	/// </summary>
	void CheckPlaces()
	{
		
		foreach (Place pl in _listPlace)
		{
			if (_listCoin.Exists(el => el.Pos == pl.Pos))
			{
				pl.isEmpty = false;
			}
			else
			{
				pl.isEmpty = true;
			}
		}		
	}
	#endregion
	
	#region GetSaved
	
	/// <summary>
	/// Entry i of the saved list belongs to coin i, so _listCoin keeps the same order between
	/// saving and loading; returns whether saved positions were found.
	/// </summary>
	bool GetSavedPos()
	{
		bool res = false;
		
	 	if (_saved.Contains("ChipsCurrPos"))
	 	{
			res = true;
			ArrayList posArray = _saved["ChipsCurrPos"] as ArrayList;
			for (int i =0; i<posArray.Count; i++)
			{
				Vector3 newPos = BaseActionsParser.ParseVector3(posArray[i] as string);
				_listCoin[i].SetPos(newPos);
			}
			CheckPlaces();
		}
		
		return res;
	}
	
	#endregion
	
	#region QuickSolve
	
	/// <summary>
	/// All places are first marked empty so that only type decides where coins land; each coin
	/// takes the first empty place of its type, giving bows places 0 and 3, the axe place 1 and
	/// swords places 2 and 4, and leaving place 5 empty.
	/// </summary>
	IEnumerator PutQuick()
	{
		timeBeforeLocationSolved = 3f;		
		foreach (Place place in _listPlace)
		{
			place.isEmpty = true;
		}
		
		foreach (Coin coin in _listCoin)
		{
			GameObject coinObj = coin.obj.gameObject;
			coinObj.FadeShow(false, 1f, 1f, false, true);
		}
		
		yield return new WaitForSeconds(1f);
		
		// Coins are placed only after the one-second wait, while they are faded out.
		foreach (Coin coin in _listCoin)
		{
			GameObject coinObj = coin.obj.gameObject;
			foreach (Place place in _listPlace)
			{
				if ((place.type == coin.type) && place.isEmpty)
				{
					coin.SetPos(place.Pos);
					coinObj.FadeShow(true, 1f, 1f, false, true);
					place.isEmpty = false;
					break;
				}
			}
		}
		SaveToConfig();
		base.DoQuickSolve();
	}	
	
	#endregion
	
	#region SetSaved
	
	/// <summary>
	/// Writes one "x, y, z" string per coin in _listCoin order, the format GetSavedPos parses back.
	/// </summary>
	void SetSavedPos()
	{
		ArrayList arrCoinPos = new ArrayList();		
		_saved.AddEx("ChipsCurrPos", arrCoinPos);			
		foreach (Coin coin in _listCoin)
		{
			arrCoinPos.Add(coin.Pos.x.ToFloatString()+", "+coin.Pos.y.ToFloatString()+", "+coin.Pos.z.ToFloatString());
		}
	}
	
	#endregion
	
	#region DoReset
	
	protected override void DoReset()
	{
		// Reset returns to the fixed shuffled layout, not to the solved one.
		PutCoinToStart();
	}	
	
	#endregion
	
	#region DoQuickSolve
	
	protected override void DoQuickSolve()
	{
		StartCoroutine(PutQuick());
	}	
	
	#endregion
	
	#endregion
	
}
