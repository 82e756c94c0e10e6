/*
 * Registers VFX prefabs that carry an EffectHandlerBase under numeric ids and exposes a static
 * instance for name lookup and playback.
 */
using System.Collections.Generic;
using UnityEngine;
using WelbeVel.Effects.Api;
using WelbeVel.Effects.Impl;

public class GlobalEffectsHandler : EffectsHandler
{
	public static GlobalEffectsHandler Instance;

	public GameObject[] VFXPrefabs;
	private Dictionary<string, int> ids = new Dictionary<string, int>();

	public int GetId(string vfxName)
	{
		int _id = 0;
		// Unknown names return 0, which no registered effect uses because ids start at 1.
		ids.TryGetValue(vfxName, out _id);

		return _id;
	}

	private void Start()
	{
		Instance = this;
		int id = 0;
		foreach (GameObject prefab in VFXPrefabs)
		{
			// The counter also advances for prefabs without the component, so every id equals
			// array position plus one.
			id++;
			EffectHandlerBase effect = prefab.GetComponent<EffectHandlerBase>();
			if (effect != null)
			{
				ids.Add(prefab.name, id);
				Add(id, effect);
				effect.Instantiation(id);
			}
		}
	}
}
