using UnityEngine;

// Helper code to show a realtime graph for debug purposes

public class Channel
{
  public bool isActive = false;
  /// <summary>
  /// Index 0 holds the newest sample. Each Feed shifts all 1024 entries, and the oldest one drops
  /// off the end.
  /// </summary>
  public float[] _data = new float[Graph.MAX_HISTORY];
  public Color _color = Color.white;

  public Channel (Color color)
  {
    _color = color;
  }

  // Shift array and add new element at index 0
  public void Feed (float val)
  {
    for (int i = Graph.MAX_HISTORY - 1; i >= 1; i--)
    {
      _data[i] = _data[i - 1];
    }
    _data[0] = val;
  }
}

public class Graph
{
  public const int MAX_HISTORY = 1024;
  public const int MAX_CHANNELS = 3;

  // Dimensions for the graph. Change the Max value to match the value range of the channel.
  public static float YMin = -1.0f;
  public static float YMax = 1.0f;

  // Each channel has it own color
  public static Channel[] channel = new Channel[MAX_CHANNELS];

  /// <summary>
  /// Exactly MAX_CHANNELS entries are filled here, so adding a channel needs both a larger constant
  /// and a new line.
  /// </summary>
  static Graph ()
  {
    channel [0] = new Channel (Color.red);
    channel [1] = new Channel (Color.green);
    channel [2] = new Channel (Color.blue);
  }
}
