// Stand-in for the iTween plug-in, written from its callers in this game: MoveTo and ScaleTo move
// an object's local position or scale over "time" after "delay", linearly, once or in a loop
// ("looptype" loop or pingPong), and send "oncomplete" to "oncompletetarget" when they end.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong,
	}

	static readonly List<iTween> tweens = new List<iTween>();

	bool isScale;
	Hashtable args;
	float elapsed;
	bool running;
	Vector3 from;
	Vector3 to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, false, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, true, args);
	}

	/// <summary>
	/// Ends every tween.
	/// </summary>
	public static void Stop()
	{
		foreach(iTween tween in tweens.ToArray()) {
			Destroy(tween);
		}
	}

	/// <summary>
	/// Ends the tweens of one object.
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach(iTween tween in tweens.ToArray()) {
			if(tween.gameObject == target) Destroy(tween);
		}
	}

	static void Launch(GameObject target, bool isScale, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.isScale = isScale;
		tween.args = args;
		tweens.Add(tween);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Number("delay", 0);
		if(elapsed < delay) return;
		if(!running) {
			// A tween starts from the value it finds once its delay has passed.
			running = true;
			from = isScale ? transform.localScale : transform.localPosition;
			to = Target(from);
		}
		float time = Number("time", 1);
		float t = (elapsed - delay) / time;
		if(t >= 1) {
			LoopType loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
			if(loop == LoopType.none) {
				Apply(to);
				Destroy(this);
				Complete();
				return;
			}
			if(loop == LoopType.pingPong) {
				Vector3 back = from;
				from = to;
				to = back;
			}
			elapsed -= time;
			t -= 1;
		}
		Apply(from + (to - from) * t);
	}

	Vector3 Target(Vector3 start)
	{
		string key = isScale ? "scale" : "position";
		if(args.ContainsKey(key)) return (Vector3)args[key];
		return new Vector3(Number("x", start.x), Number("y", start.y), start.z);
	}

	float Number(string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Apply(Vector3 value)
	{
		if(isScale) {
			transform.localScale = value;
		} else {
			transform.localPosition = value;
		}
	}

	void Complete()
	{
		if(!args.ContainsKey("oncomplete")) return;
		GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
	}

	void OnDestroy()
	{
		tweens.Remove(this);
	}
}
