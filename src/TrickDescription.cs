using System;

/// <summary>
/// One diving trick of Scene10: the animator state that plays it, the Kulbits value that starts it
/// and the points it gives (set anew each session in Scene10.Awake).
/// </summary>
[Serializable]
public class TrickDescription
{
	public string trickName;
	public int id;
	public int trickPoints;
}
