/*
 * Holds an int array inside a class so it can be serialized as one field.
 */
using UnityEngine;

[System.Serializable]	// これがないとインスペクターから弄れない
public class ArrayIndexes {
	public int[] indexes;
}
