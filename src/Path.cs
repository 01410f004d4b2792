using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ǐՂp̃[^sB
/// </summary>
[System.Serializable]
public class PathNode {
	/// <summary>
	/// X|WVh
	/// </summary>
	public float posX;
	/// <summary>
	/// Y|WVh
	/// </summary>
	public float posY;
	// 1/60n
	/// <summary>
	/// láX|W̌ɁAȂ𑱂邩
	/// </summary>
	public float elapsedTime = 1f;

	/// <summary>
	/// pXm[hpR[hR|[krs
	/// R҂Ȃ񂾂낤H
	/// </summary>
	/// <param name="pn">Pn.</param>
	public bool Copy(PathNode pn) {
		// Copies every field, so a node can be duplicated without sharing the instance.
		posX = pn.posX;
		posY = pn.posY;
		elapsedTime = pn.elapsedTime;
		return true;
	}

	public PathNode() {
		
	}
}

/// <summary>
/// ǐՂp̃[^
/// </summary>
[System.Serializable]
public class PathData {
	/// <summary>
	/// PObZü([v邩ǂ)
	/// </summary>
	public bool loopFlag;
	/// <summary>
	/// ݌̃|Cg̏Ԓ[v̐擪ɂȂ|C
	/// </summary>
	public int loopNode;
	/// <summary>
	/// [v|Cgmɒ̊
	/// </summary>
	public float loopElapsedTime = 1; // 1/60 n
	/// <summary>
	/// Ǐ|Cgꗗ
	/// </summary>
	/// <remarks>
	/// A摜v邩ǂ̎
	/// 摜v邽߂ɁAǐՂ½ÂɒoꍇKvɂȂB
	/// [v|Cg񊷂邩ǂ H
	/// </remarks>
	public List<PathNode> pathNode = new List<PathNode>();

	/// <summary>
	/// 28pXcR|YWsj~\rT[Kvreɂđށg[ge
	/// </summary>
	/// <param name="pd"></param>
	public bool Copy(PathData pd) {
		loopFlag = pd.loopFlag;
		loopNode = pd.loopNode;
		loopElapsedTime = pd.loopElapsedTime;

		// Builds a new list of copied nodes, so edits to the copy never touch the source path.
		pathNode = new List<PathNode>();
		foreach(PathNode n in pd.pathNode) {
			PathNode nn = new PathNode();
			nn.Copy(n);
			pathNode.Add(nn);
		}
		return true;
	}
}
