// Stand-in for the Detonator explosion effects asset: the effect settings are kept; nothing is drawn
// or played.
using UnityEngine;

public class DetonatorComponent : MonoBehaviour {
	public bool on = true;
	public float size = 10f;
}

public class Detonator : MonoBehaviour {
	public float size = 10f;
	public Vector3 direction;
	public bool autoCreateLight = true, autoCreateGlow = true, autoCreateSmoke = true, autoCreateFireball = true;
	public bool autoCreateSparks = true, autoCreateShockwave = true, autoCreateHeatwave = true;
	public void Explode() {}
}

public class DetonatorSound : DetonatorComponent {
	public bool enableSound = true;
}

public class DetonatorCloudRing : DetonatorComponent {}
public class DetonatorSmoke : DetonatorComponent {}
public class DetonatorSparks : DetonatorComponent {}
public class DetonatorLight : DetonatorComponent {}
public class DetonatorFireball : DetonatorComponent {}
