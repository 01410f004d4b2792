/*
 * Emits particles from the assigned emitter whenever ShowEffect is called.
 */
using UnityEngine;

// モット
public class SpAnimEventHandle : MonoBehaviour {
	
	public ParticleEmitter	fx;
	void	ShowEffect()
	{
		fx.Emit();
	}
}
