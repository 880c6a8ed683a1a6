using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the host on a fresh engine: it builds the objects of a scene with Scene, gives
/// the player's input and runs frames.
/// </summary>
public abstract class GameTest : IDisposable {
	protected AudioControl audio;

	protected GameTest () {
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		AudioControl.enableSound = true;
		UnityEngine.Random.InitState(7);
		audio = Scene.Audio("menu", "Map1", "buuton", "changsung", "item", "hetdan", "uzi", "luuno", "nuoc", "enemydie1", "enemydie2", "enemydie3", "enemydie4", "Playerdie", "otono", "maybaybay", "maybaythabom", "tankfire", "attackdao", "trungdan", "idle", "vo");
	}

	public void Dispose () {
		Engine.Reset();
	}

	protected bool Playing (string sound) {
		return audio._sounds.First(s => s.name == sound).isPlaying;
	}

	protected static T Make<T> (Vector3 pos = default) where T : MonoBehaviour, new() {
		GameObject go = Scene.Obj(typeof(T).Name, pos);
		T t = go.AddComponent<T>();
		return t;
	}

	protected static T On<T> (T behaviour) where T : Component {
		behaviour.gameObject.SetActive(true);
		return behaviour;
	}
}
