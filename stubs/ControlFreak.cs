// Stand-in for Control Freak, the touch input asset: a plain replacement that keeps whether each
// stick and touch zone is enabled. No touches are read.
using UnityEngine;

public class TouchControl {
	public bool enabled = true;

	public void Enable () {
		enabled = true;
	}

	public void Disable () {
		enabled = false;
	}
}

public class TouchStick : TouchControl {
}

public class TouchZone : TouchControl {
}

public class TouchController : MonoBehaviour {
	public TouchStick[] sticks;
	public TouchZone[] touchZones;
}
