/*
 * Runs a mini-game window's lifecycle and hands each stage to virtual Do hooks that subclasses
 * override. Awake must run first, because it finds the window control whose iName keys the
 * window's saved table in the static miniGamesConfig. Start then passes that table to
 * DoSetFromConfig, SaveToConfig fills it through DoSaveToConfig, and Reset resets and then saves.
 * Solving goes through CheckSolve or QuickSolve and sets isSolved once SetSolved's wait is over.
 */
using UnityEngine;
using System.Collections;

namespace URSECore
{
	/// <summary>
	/// Base of a mini-game's actions script, on the window's object beside its BaseWindowControl.
	/// </summary>
	public class MGActions : MonoBehaviour
	{
		#region variables

		/// <summary>
		/// The game's config: each window's saved table, keyed by the window's iName; a new game clears it.
		/// </summary>
		public static Hashtable miniGamesConfig = new Hashtable();

		public BaseWindowControl windowControl;
		public float timeBeforeLocationSolved;
		public bool isSolved = false;

		#endregion

		#region Builtin

		void Awake()
		{
			// Every later call that reaches GetSaved reads windowControl.iName, so this lookup
			// must come before them.
			windowControl = gameObject.GetComponent<BaseWindowControl>();
			DoAwake();
		}

		void OnEnable()
		{
			DoOnEnable();
		}

		void OnDisable()
		{
			DoOnDisable();
		}

		void Start()
		{
			DoSetFromConfig(GetSaved());
		}

		#endregion

		#region main

		Hashtable GetSaved()
		{
			// On first use the window gets an empty table that is stored here, so hooks always
			// receive a non-null table and what they write stays saved for later opens.
			if (!miniGamesConfig.Contains(windowControl.iName))
				miniGamesConfig[windowControl.iName] = new Hashtable();
			return (Hashtable)miniGamesConfig[windowControl.iName];
		}

		public void SaveToConfig()
		{
			DoSaveToConfig(GetSaved());
		}

		public void CheckSolve()
		{
			// isSolved is set only after timeBeforeLocationSolved has passed, not at the moment
			// the check succeeds.
			if (DoCheckSolve())
				StartCoroutine(SetSolved());
		}

		IEnumerator SetSolved()
		{
			yield return new WaitForSeconds(timeBeforeLocationSolved);
			isSolved = true;
		}

		public void Reset()
		{
			DoReset();
			// Saving right after the reset means a later Start restores the reset state, not the
			// earlier save.
			SaveToConfig();
		}

		public void QuickSolve()
		{
			DoQuickSolve();
		}

		#endregion

		#region Do

		protected virtual void DoAwake()
		{
		}

		protected virtual void DoOnEnable()
		{
		}

		protected virtual void DoOnDisable()
		{
		}

		protected virtual void DoSetFromConfig(Hashtable miniGameSaved)
		{
		}

		protected virtual void DoSaveToConfig(Hashtable miniGameSaved)
		{
		}

		protected virtual bool DoCheckSolve()
		{
			// With this default, CheckSolve never marks a window solved unless a subclass
			// overrides it.
			return false;
		}

		protected virtual void DoReset()
		{
		}

		protected virtual void DoQuickSolve()
		{
			// The default skip marks the window solved without changing or saving any game state.
			StartCoroutine(SetSolved());
		}

		#endregion
	}
}
