/*
 * Lets code register handlers on a game object under a message name and later send that message
 * with one parameter. Handlers are kept in one static table keyed by object and name, and several
 * handlers under one key are combined into one delegate. Sending a message with no handlers does
 * nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace URSECore
{
	/// <summary>
	/// Messages to an object: the handlers that it registered under a message's name.
	/// </summary>
	public static class Msg
	{
		static Dictionary<(GameObject, string), Action<object>> _listeners = new Dictionary<(GameObject, string), Action<object>>();

		public static void AddListener(GameObject target, string msgName, Action<object> handler)
		{
			_listeners.TryGetValue((target, msgName), out Action<object> cur);
			// When the key is missing, cur is null and null plus handler is just the handler;
			// adding the same handler twice makes it run twice.
			_listeners[(target, msgName)] = cur + handler;
		}

		public static void RemoveListener(GameObject target, string msgName, Action<object> handler)
		{
			_listeners.TryGetValue((target, msgName), out Action<object> cur);
			// Removing the only handler stores null, which SendMsg then treats as having no
			// listener.
			_listeners[(target, msgName)] = cur - handler;
		}

		public static void SendMsg(GameObject target, string msgName, object param)
		{
			_listeners.TryGetValue((target, msgName), out Action<object> cur);
			if (cur != null)
				cur(param);
		}
	}
}
