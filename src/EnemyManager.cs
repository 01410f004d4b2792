using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Owns the live enemy list and the cache of model prefabs, keyed by EnemyModels names.
/// </summary>
public static class EnemyManager{
	public enum EnemyModels{
		e000,
		e010,
		e020,
		e030,
		e040,
		e050,
		e060,
		e070,
		e080,
		e090,
		b000,
		b010,
		b020,
		b030,
		b040,
		b050,
		b060,
		b070,
		b080,
		b090,
	}
	
	public static LinkedList<IEnemy> enemys = null;
	public static int totalEnemyCount = 0;
	
	public static Dictionary<string,GameObject> enemyModel = 
		new Dictionary<string,GameObject>();
	public static string[] enemyNames = Enum.GetNames(typeof(EnemyModels));
	
	/// <summary>
	/// Must run before add, update or clear, because the list starts out null.
	/// </summary>
	public static void init(){
		enemys = new LinkedList<IEnemy>();
	}
	
	/// <summary>
	/// Loads each name once. A prefab that fails to load is not cached, so a later call tries
	/// again.
	/// </summary>
	public static void loadModel(string name){
		GameObject tmp;
		if(!enemyModel.TryGetValue(name,out tmp)){
			tmp = Resources.Load("Enemys/"+name) as GameObject;
			if(tmp != null){
				enemyModel.Add(name,tmp);
			}
		}
	}
	
	public static void clearModel(){
		enemyModel = new Dictionary<string,GameObject>();
	}
	
	public static void addFortScript(IEnemy sc){
		enemys.AddFirst(sc);
	}
	
	public static void removeFortScript(IEnemy sc){
		enemys.Remove(sc);
	}
	
	/// <summary>
	/// Each loop captures Next before acting, so an enemy can remove its own node during the call.
	/// </summary>
	public static void damageALL(float damage){
		LinkedListNode<IEnemy> tmp = enemys.First;
		while(tmp != null){
			IEnemy e = tmp.Value;
			tmp = tmp.Next;
			e.onDamage(damage);
		}
	}
	
	/// <summary>
	/// ready is cleared first because off() refuses while an enemy is still ready.
	/// </summary>
	public static void clear(){
		LinkedListNode<IEnemy> tmp = enemys.First;
		while(tmp != null){
			IEnemy e = tmp.Value;
			tmp = tmp.Next;
			e.ready = false;
			e.off();
		}
		enemys.Clear();
	}
	
	/// <summary>
	/// Every enemy moves before any of them fires, and removal of finished enemies waits until both
	/// passes are done.
	/// </summary>
	public static void update(float tp){
		GameMain.stageDB.UpdateStageDB();
		
		LinkedListNode<IEnemy> tmp = enemys.First;
		while(tmp != null){
			IEnemy e = tmp.Value;
			tmp = tmp.Next;
			e.move(tp);
		}
		
		LinkedListNode<IEnemy> tmp2 = enemys.First;
		while(tmp2 != null){
			IEnemy e = tmp2.Value;
			tmp2 = tmp2.Next;
			e.bullet(tp);
		}
		
		LinkedListNode<IEnemy> tmp3 = enemys.First;
		while(tmp3 != null){
			IEnemy e = tmp3.Value;
			LinkedListNode<IEnemy> tmpy = tmp3;
			tmp3 = tmp3.Next;
			// Only enemies that are both inactive and no longer ready are dropped. Enemies still
			// waiting to spawn stay in the list.
			if(!e.status && !e.ready){
				enemys.Remove(tmpy);
			}
		}
	}
	
	/// <summary>
	/// New enemies start hidden and are counted toward the running total that drives model cycling.
	/// </summary>
	public static bool add(Enemy en){
		enemys.AddFirst(en);
		en.hide();
		GameMain.enemyCount++;
		totalEnemyCount++;
		return true;
	}
	
	public static bool remove(Enemy en){
		for(LinkedListNode<IEnemy> tmp = enemys.First;tmp!=null;tmp=tmp.Next){
			if(tmp.Value == en){
				enemys.Remove(tmp);
				return true;
			}
		}
		return false;
	}
}
