/*
 * Copies each player's life into a UI slider every frame. The players are found by the names
 * Player1 and Player2, and any slider not set in the inspector is taken from the child Lifebar1 or
 * Lifebar2.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour {
  private Lifebar _Player1Lifebar = null;
  private Lifebar _Player2Lifebar = null;
  public Slider Player1Slider;
  public Slider Player2Slider;
  // Use this for initialization
  void Start () {
    // Players are looked up only once, so players created later or replaced by a scene reload are
    // not picked up by this instance.
    GameObject team1 = GameObject.Find("Player1");
    GameObject team2 = GameObject.Find("Player2");
    if (team1 != null) {
      _Player1Lifebar = (Lifebar)team1.GetComponent(typeof(Lifebar));
    } else {
      Debug.LogError("Player1 doesn' t have a Lifebar Script");
    }
    if (team2 != null) {
      _Player2Lifebar = (Lifebar)team2.GetComponent(typeof(Lifebar));
    } else {
       Debug.LogError("Player2 doesn' t have a Lifebar Script");
    }
    if (Player1Slider == null) {
      // This fallback expects the child object to exist, since GetComponent is called on its
      // result directly.
      Player1Slider = (Slider)transform.FindChild("Lifebar1").GetComponent(typeof(Slider));
    }
    if (Player2Slider == null) {
      Player2Slider = (Slider)transform.FindChild("Lifebar2").GetComponent(typeof(Slider));
    }
  }

  // Update is called once per frame
  void Update () {
    if (_Player1Lifebar != null && Player1Slider != null) {
      // Life starts at 1 and never drops below 0, so the slider's range should be 0 to 1.
      Player1Slider.value = _Player1Lifebar.Life;
    }
    if (_Player2Lifebar != null && Player2Slider != null) {
      Player2Slider.value = _Player2Lifebar.Life;
    }
  }
}
