// Stand-in for the iTween animation plug-in: only the members this project calls. MoveTo puts the object
// at its end point at once; time and easing are the renderer's and are not played. The stand-in engine
// has local positions only.
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType
	{
		easeOutQuad
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable res = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			res[args[i]] = args[i + 1];
		return res;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		if (args.Contains("path"))
		{
			Vector3[] path = (Vector3[])args["path"];
			target.transform.localPosition = path[path.Length - 1];
		}
		else
		{
			target.transform.localPosition = (Vector3)args["position"];
		}
	}
}
