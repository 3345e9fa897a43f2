using UnityEngine;

/// <summary>
/// Put one in the match scene so GameManager finds Player1 and Player2 when the scene starts.
/// </summary>
public class MatchManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Singleton<GameManager>.Instance.StartMatch();
	}
}
