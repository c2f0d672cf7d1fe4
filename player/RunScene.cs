// The play scene (GameScene): its root objects and the scene data the run needs.
using UnityEngine;

public static class RunScene
{
	public static void Build()
	{
	}
}
