/*
 * Routes clicks from controls to their window. OnMouseDown walks up the parents to the nearest
 * BaseWindowControl and sends it the control's mouseDownMsg through Msg, with the clicked control
 * under the key "Sender". Windows look up their controls by object name.
 */
using UnityEngine;
using System;
using System.Collections;

namespace URSECore
{
	public class BaseControl : MonoBehaviour
	{
		/// <summary>
		/// The message that a click sends to the control's window; the scene sets it.
		/// </summary>
		public string mouseDownMsg;

		public string iName
		{
			get { return gameObject.name; }
		}

		void OnMouseDown()
		{
			// With no window at or above this object, GetComponentInParent returns null and
			// reading gameObject throws.
			GameObject window = gameObject.GetComponentInParent<BaseWindowControl>().gameObject;
			Msg.SendMsg(window, mouseDownMsg, new Hashtable { { "Sender", this } });
		}
	}

	public class BaseMasterInterfaceControl : BaseControl
	{
		public bool interfaceEnabled;

		public void ChangeEnabled(bool isEnabled, bool isImmediate, bool withChildren, bool changeVisible, bool withFade)
		{
			interfaceEnabled = isEnabled;
			gameObject.SetActive(isEnabled);
		}
	}

	public class BaseWindowControl : BaseControl
	{
		public BaseMasterInterfaceControl GetInterfaceControl(string controlName)
		{
			// Searches the window's object and all its descendants and returns the first control
			// whose object name matches, or null if there is none.
			return Array.Find(gameObject.GetComponentsInChildren<BaseMasterInterfaceControl>(), el => el.iName == controlName);
		}
	}
}
