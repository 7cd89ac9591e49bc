// Stand-in for the Breed pooling plug-in: a working pool of inactive copies of a prefab.
using System.Collections.Generic;
using UnityEngine;

public class Breed {
	static Breed instance = new Breed();

	public static Breed Instance() {
		return instance;
	}

	public BreedPool Create(string name, GameObject prefab) {
		return new BreedPool(prefab);
	}
}

public class BreedPool {
	GameObject prefab;
	List<GameObject> copies = new List<GameObject>();

	internal BreedPool(GameObject prefab) {
		this.prefab = prefab;
	}

	// The prefab is inactive, so are its copies.
	public void Preload(int count) {
		for (int i = 0; i < count; i++) Copy();
	}

	public GameObject Spawn(Vector3 position, Quaternion rotation) {
		GameObject copy = copies.Find(c => !c.active) ?? Copy();
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		copy.active = true;
		return copy;
	}

	public void Unspawn(GameObject copy) {
		copy.active = false;
	}

	public int GetActiveCount() {
		return copies.FindAll(c => c.active).Count;
	}

	public void UnspawnAll() {
		foreach (GameObject copy in copies) copy.active = false;
	}

	GameObject Copy() {
		GameObject copy = (GameObject)Object.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
		copies.Add(copy);
		return copy;
	}
}
