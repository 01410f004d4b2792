/*
 * Stores a list item's index, starting at -1; negative assignments are ignored.
 */
using UnityEngine;

public class ListObjBase : MonoBehaviour {

	private int m_Index = -1;
	
	public int Index {
		get { return m_Index; }
		set {
			if(value < 0) return;
			m_Index = value;
		}
	}
		
	void Awake() {
		m_Index = -1;
	}
}
