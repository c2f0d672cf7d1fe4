// The menu scene (UIPlayerSelect): its root objects and the scene data the jobs need.
using UnityEngine;

public static class MenuScene
{
	public static void Build()
	{
	}
}
