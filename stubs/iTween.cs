// Stand-in for the iTween tween package: MoveBy and RotateBy (in whole turns) from the object's pose,
// after "delay", over "time" (1 s when absent), eased by easeInOutExpo, easeInOutBack or linearly, and
// repeated by loopType pingPong or loop. Written for this game from its calls.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 start, amount;
	bool rotate, back;
	float time = 1, elapsed;
	string easeType, loopType;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, false); }

	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, true); }

	static void Launch(GameObject target, Hashtable args, bool rotate)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.rotate = rotate;
		tween.start = rotate ? target.transform.eulerAngles : target.transform.position;
		tween.amount = new Vector3(Value(args, "x"), Value(args, "y"), Value(args, "z")) * (rotate ? 360 : 1);
		tween.elapsed = -Value(args, "delay");
		if (args.ContainsKey("time"))
			tween.time = Value(args, "time");
		tween.easeType = args["easeType"] as string;
		tween.loopType = args["loopType"] as string;
	}

	static float Value(Hashtable args, string key) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0; }

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < 0)
			return;
		float p = Math.Min(elapsed / time, 1);
		Vector3 pose = start + amount * Ease(back ? 1 - p : p);
		if (rotate)
			transform.eulerAngles = pose;
		else
			transform.position = pose;
		if (p < 1)
			return;
		elapsed -= time;
		if (loopType == "pingPong")
			back = !back;
		else if (loopType != "loop")
			Destroy(this);
	}

	float Ease(float p)
	{
		if (easeType == "easeInOutExpo")
			return p < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * p - 10) : 1 - 0.5f * (float)Math.Pow(2, 10 - 20 * p);
		if (easeType == "easeInOutBack")
		{
			const float s = 1.70158f * 1.525f;
			float t = p * 2;
			if (t < 1)
				return 0.5f * t * t * ((s + 1) * t - s);
			t -= 2;
			return 0.5f * (t * t * ((s + 1) * t + s) + 2);
		}
		return p;
	}
}
