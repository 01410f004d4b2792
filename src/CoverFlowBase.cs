using UnityEngine;

/// <summary>
/// Base for one carousel item. The index is -1 until Init is called.
/// </summary>
public class CoverFlowBase : MonoBehaviour
{
	// Cover flow index.
	public int m_CoverFlowIndex = -1;
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}
	
	public void Init( int index )
	{
		m_CoverFlowIndex = index;
	}
	public int GetIndex()
	{
		return m_CoverFlowIndex;
	}
}
