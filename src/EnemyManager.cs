/*
 * Keeps the live enemies in a linked list and caches model prefabs by name; init must run before
 * enemys is used. update runs once per frame: it refreshes the stage data, moves every enemy, lets
 * each one fire, then drops those whose status and ready are both false. Each loop reads Next
 * before calling the enemy, since a call may unlink the current node.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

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
	
	public static void init(){
		enemys = new LinkedList<IEnemy>();
	}
	
	/// <summary>
	/// Loads Enemys/name from Resources once; a missing prefab is not stored in enemyModel.
	/// </summary>
	public static void loadModel(string name){
		GameObject prefab;
		if(!enemyModel.TryGetValue(name,out prefab)){
			prefab = Resources.Load("Enemys/"+name) as GameObject;
			if(prefab != null){
				enemyModel.Add(name,prefab);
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
	
	public static void damageALL(float damage){
		LinkedListNode<IEnemy> node = enemys.First;
		while(node != null){
			IEnemy e = node.Value;
			node = node.Next;
			e.onDamage(damage);
		}
	}
	
	/// <summary>
	/// Clears ready first so each enemy's off guard lets it remove itself.
	/// </summary>
	public static void clear(){
		LinkedListNode<IEnemy> node = enemys.First;
		while(node != null){
			IEnemy e = node.Value;
			node = node.Next;
			e.ready = false;
			e.off();
		}
		enemys.Clear();
	}
	
	public static void update(float tp){
		GameMain.stageDB.UpdateStageDB();
		
		LinkedListNode<IEnemy> moveNode = enemys.First;
		while(moveNode != null){
			IEnemy e = moveNode.Value;
			moveNode = moveNode.Next;
			e.move(tp);
		}
		
		LinkedListNode<IEnemy> bulletNode = enemys.First;
		while(bulletNode != null){
			IEnemy e = bulletNode.Value;
			bulletNode = bulletNode.Next;
			e.bullet(tp);
		}
		
		LinkedListNode<IEnemy> removeNode = enemys.First;
		while(removeNode != null){
			IEnemy e = removeNode.Value;
			LinkedListNode<IEnemy> visited = removeNode;
			removeNode = removeNode.Next;
			if(!e.status && !e.ready){
				enemys.Remove(visited);
			}
		}
	}
	
	/// <summary>
	/// New enemies go to the front and are hidden. They also count toward totalEnemyCount, which
	/// the Enemy constructor without a model name uses to pick a model.
	/// </summary>
	public static bool add(Enemy en){
		enemys.AddFirst(en);
		en.hide();
		GameMain.enemyCount++;
		totalEnemyCount++;
		return true;
	}
	
	public static bool remove(Enemy en){
		for(LinkedListNode<IEnemy> node = enemys.First;node!=null;node=node.Next){
			if(node.Value == en){
				enemys.Remove(node);
				return true;
			}
		}
		return false;
	}
}
