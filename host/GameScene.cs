// The start: the game scene, built in code. Each part of the game adds its objects and panels in its
// own file (GameScene.*.cs).
using System.Collections.Generic;
using UnityEngine;

public partial class GameScene
{
	public GameManager gameManager;
	public GUIEventHandler gui;
	public Constants constants;
	public ShopData shopData;
	public UIPanelManager panelManager;
	public ResourceManager resourceManager;

	/// <summary>The runtime panels and prefabs the code finds through ResourceManager by tag.</summary>
	public List<ResourceManager.TaggedResource> tagged = new List<ResourceManager.TaggedResource>();

	public void Build()
	{
		BuildCore();
		BuildMatch();
		BuildMeta();
		BuildSocial();
		BuildGraves();
		resourceManager._resources = tagged.ToArray();
		// A panel left hidden is hidden with all it holds, until the panel manager brings it in.
		foreach (Transform panel in panelManager.transform)
			if (!panel.gameObject.active)
				panel.gameObject.SetActiveRecursively(false);
	}

	/// <summary>Serves prefab (made an asset) to ResourceManager.FindResourceWithTag(tag).</summary>
	public GameObject Tagged(string tag, GameObject prefab)
	{
		Make.Prefab("Tagged/" + tag, prefab);
		ResourceManager.TaggedResource res = new ResourceManager.TaggedResource();
		res._tag = tag;
		res._resource = prefab;
		tagged.Add(res);
		return prefab;
	}

	partial void BuildMatch();
	partial void BuildMeta();
	partial void BuildSocial();
	partial void BuildGraves();
}
