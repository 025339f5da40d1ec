// Stand-in for the iTween tween plug-in: a small working replacement, not iTween, with only what the
// scripts in src/ call. A tween is a component on its object that moves it (through a path's nodes or
// to a point) or turns its Euler angles frame by frame over its time, then sends its oncomplete
// message. Hash keys are read without regard to case. iTweenPath holds a named path's nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { linear, easeOutSine }

	private bool moveFlg;
	private Vector3[] points;
	private Vector3 fromAngles;
	private Vector3 toAngles;
	private float duration;
	private float elapsed;
	private EaseType easeType;
	private string onComplete;
	private object onCompleteParams;
	private GameObject onCompleteTarget;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		MoveTo(target, Hash("x", position.x, "y", position.y, "z", position.z, "time", time));
	}

	// "islocal" needs nothing here: the stand-in has no parents, so local and world positions agree.
	public static void MoveTo(GameObject target, Hashtable args) {
		Vector3 from = target.transform.position;
		Vector3[] path = args["path"] as Vector3[] ?? new[] { axes(args, from) };
		begin(target, args, true).points = path.Prepend(from).ToArray();
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		iTween tween = begin(target, args, false);
		tween.fromAngles = target.transform.eulerAngles;
		tween.toAngles = axes(args, tween.fromAngles);
	}

	private static Vector3 axes(Hashtable args, Vector3 current) {
		return new Vector3(read(args, "x", current.x), read(args, "y", current.y), read(args, "z", current.z));
	}

	private static float read(Hashtable args, string key, float defaultValue) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
	}

	// A new move, or a new rotate, replaces the one running on the object without its oncomplete.
	private static iTween begin(GameObject target, Hashtable args, bool moveFlg) {
		foreach (iTween running in target.components.OfType<iTween>().Where(t => t.moveFlg == moveFlg).ToArray()) {
			Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.moveFlg = moveFlg;
		tween.duration = read(args, "time", 1);
		tween.easeType = args["easetype"] is EaseType easeType ? easeType : EaseType.linear;
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteParams = args["oncompleteparams"];
		tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
		return tween;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float t = Math.Min(elapsed / duration, 1);
		float eased = easeType == EaseType.easeOutSine ? (float)Math.Sin(t * Math.PI / 2) : t;
		if (moveFlg) {
			transform.position = along(points, eased);
		} else {
			transform.eulerAngles = fromAngles + (toAngles - fromAngles) * eased;
		}
		if (t >= 1) {
			Destroy(this);
			if (onComplete != null) {
				onCompleteTarget.SendMessage(onComplete, onCompleteParams);
			}
		}
	}

	// The point at that share of the path's length, walking its straight pieces.
	private static Vector3 along(Vector3[] points, float share) {
		float left = share * Enumerable.Range(1, points.Length - 1).Sum(i => (points[i] - points[i - 1]).magnitude);
		for (int i = 1; i < points.Length; i++) {
			float step = (points[i] - points[i - 1]).magnitude;
			if (left <= step && step > 0) {
				return points[i - 1] + (points[i] - points[i - 1]) * (left / step);
			}
			left -= step;
		}
		return points[points.Length - 1];
	}
}

public class iTweenPath : MonoBehaviour {
	public string pathName;
	public List<Vector3> nodes = new List<Vector3>();

	public static Vector3[] GetPath(string requestedName) {
		iTweenPath path = Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<iTweenPath>().FirstOrDefault(p => p.pathName == requestedName);
		return path?.nodes.ToArray();
	}
}
