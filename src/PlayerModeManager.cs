using UnityEngine;

/// <summary>
/// Empty MonoBehaviour with no state or behaviour.
/// </summary>
public class PlayerModeManager : MonoBehaviour
{


	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
