// The start: the game scene's core: the singletons, the inspector data, the boxers and the menus.
using UnityEngine;

public partial class GameScene
{
	void BuildCore()
	{
	}
}
