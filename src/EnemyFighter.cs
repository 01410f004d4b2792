/*
 * Sits on an enemy model, holding the stats that Enemy.setModelInfo reads and tinting the model
 * through Util.setColor. It uses a base colour, a damage colour derived from it and a fixed death
 * colour. onDamage and onDeath share dflag, so a tint is applied only when the flag turns on, and
 * the base colour returns only when it turns off.
 */
using UnityEngine;

public class EnemyFighter : MonoBehaviour
{
	public GameObject effect;
	Color modelColor = new Color(1f,1f,1f,1f);
	Color damageColor = new Color(.5f,.5f,.5f,1f);
	
	readonly Color deathColor = new Color(.3f,.3f,.3f,1f);
	
	public float healthCount = 2;
	public float point = 10;
	public float honeyPoint = 20;
	public float collider = 10;
	
	private Color ctmp;
	
	private bool dflag = false;
	
	public EnemyFighter(){
	}
	
	public void setModelColor(Color col){
		modelColor = col;
		// Each channel is a third of one minus the base, e.g. red 0.6 gives about 0.133; a white
		// base gives black.
		damageColor = new Color(
			0.3333f-(col.r/3f),
			0.3333f-(col.g/3f),
			0.3333f-(col.b/3f),
			1f
		);
		Util.setColor(gameObject,modelColor);
	}
	
	private static void setColor(GameObject gO,Color col){
		if(gO.renderer != null && gO.renderer.material != null){
			gO.renderer.material.color = col;
		}
		int count = gO.transform.GetChildCount();
		for(int i = 0; i < count; i++){
			Transform child = gO.transform.GetChild(i);
			if(child.gameObject != null){
				Util.setColor(child.gameObject,col);
			}
		}
	}
	
	public void onDeath(bool flag){
		if(!dflag && flag){
			Util.setColor(gameObject,deathColor);
		}
		if(dflag && !flag){
			Util.setColor(gameObject,modelColor);
		}
		dflag = flag;
	}
	
	public virtual void KillPart(int num){
	}
	
	public virtual void onDamage(bool flag,float hp){
		if(!dflag && flag){
			Util.setColor(gameObject,damageColor);
		}
		if(dflag && !flag){
			Util.setColor(gameObject,modelColor);
		}
		dflag = flag;
	}
}
