/*
 * Chooses and builds the horse model. On the local player, Init picks one of Superhorse01 to
 * Superhorse05 at random, sends it to the other clients and calls Setup; remote copies reach Setup
 * through the network. Setup makes clips loop, with jumps clamped, and wires wing animation events
 * for Superhorse02. After a short delay, SetHorseMaterial keeps only the chosen mesh children,
 * sets the mane and tail material and broadcasts a prefab letter to children.
 */
using UnityEngine;
using System.Collections;

public class HorseMulti : MonoBehaviour
{
	private GameObject go_mesh;
	private Transform t_neck;
	private string s_superhorse;
	internal PlayerNetwork myPlayerNetwork;

	public void Init()
	{
		// Get the gameObject (model) for each superhorse
		if ( myPlayerNetwork.IsLocalPlayer )
		{
			// Random.Range with ints excludes the upper bound, so i runs from 1 to 5.
			int i = Random.Range(1, 6);
			s_superhorse = "Superhorse0" + i;
			myPlayerNetwork.EventSetHorseType(s_superhorse);
			
			Setup(s_superhorse);
		}
	}
	
	public void Setup( string as_type )
	{
		s_superhorse = as_type;
		// Setup needs a child named HorseMesh; SetHorseMaterial filters its children later.
		go_mesh = transform.FindChild("HorseMesh").gameObject;
		
		// setting the wrap mode to loop
		animation.wrapMode = WrapMode.Loop;
		// Jump clips hold their last frame instead of looping.
		animation["Jump1"].wrapMode = WrapMode.ClampForever;
		animation["Jump2"].wrapMode = WrapMode.ClampForever;
		animation["Jump3"].wrapMode = WrapMode.ClampForever;
		
		if ( s_superhorse == "Superhorse02" ) // Superhorse02 ist das Pegasus
		{
			// Each event calls the named method on this GameObject 0.1 s into the clip, and those
			// methods forward a wing animation name to the children. One event object is shared by
			// every clip in its group.
			AnimationEvent animEvent = new AnimationEvent();
			
			animEvent.time = 0.1f;
			animEvent.functionName = "PegazusWingAnimationCanter";
			animEvent.stringParameter = "Canter1";
			animation["Canter1"].clip.AddEvent(animEvent);
			
			animEvent = new AnimationEvent();
			animEvent.time = 0.1f;
			animEvent.functionName = "PegazusWingAnimationJump";
			animEvent.stringParameter = "Jump1";
			animation["Jump1"].clip.AddEvent(animEvent);
			animation["Jump2"].clip.AddEvent(animEvent);
			animation["Jump3"].clip.AddEvent(animEvent);
			
			animEvent = new AnimationEvent();
			animEvent.time = 0.1f;
			animEvent.functionName = "PegazusWingAnimationWalk";
			animEvent.stringParameter = "Walk1";
			animation["Walk1"].clip.AddEvent(animEvent);
			animation["WalkFun1"].clip.AddEvent(animEvent);
			animation["WalkFun2"].clip.AddEvent(animEvent);
			
			animEvent = new AnimationEvent();
			animEvent.time = 0.1f;
			animEvent.functionName = "PegazusWingAnimationIdle";
			animEvent.stringParameter = "Idle";
			animation["Amble1"].clip.AddEvent(animEvent);
			animation["AmbleBad1"].clip.AddEvent(animEvent);
			animation["Gallop1"].clip.AddEvent(animEvent);
			animation["Idle1"].clip.AddEvent(animEvent);
			animation["Idle2"].clip.AddEvent(animEvent);
			animation["Idle3"].clip.AddEvent(animEvent);
			animation["Idle4"].clip.AddEvent(animEvent);
			animation["IdleDrink1"].clip.AddEvent(animEvent);
			animation["IdleEat1"].clip.AddEvent(animEvent);
			animation["IdleSick1"].clip.AddEvent(animEvent);
			animation["Kick1"].clip.AddEvent(animEvent);
			animation["Pull1"].clip.AddEvent(animEvent);
			animation["PullBad1"].clip.AddEvent(animEvent);
			animation["PullBadIdle1"].clip.AddEvent(animEvent);
			animation["PullUp1"].clip.AddEvent(animEvent);
			animation["Trot1"].clip.AddEvent(animEvent);
		}
		
		StartCoroutine(SetHorseMaterial());
	}
	
	// Animation Events
	private void PegazusWingAnimationCanter()
	{
		gameObject.BroadcastMessage("SetPegazusWingAnimation", "Canter1", SendMessageOptions.DontRequireReceiver);
	}
	
	private void PegazusWingAnimationJump()
	{
		gameObject.BroadcastMessage("SetPegazusWingAnimation", "Jump1", SendMessageOptions.DontRequireReceiver);
	}
	
	private void PegazusWingAnimationWalk()
	{
		gameObject.BroadcastMessage("SetPegazusWingAnimation", "Walk1", SendMessageOptions.DontRequireReceiver);
	}
	
	private void PegazusWingAnimationIdle()
	{
		// Random.Range(1, 4) gives Idle1, Idle2 or Idle3.
		string s = "Idle" + Random.Range(1, 4);
		gameObject.BroadcastMessage("SetPegazusWingAnimation", s, SendMessageOptions.DontRequireReceiver);
	}
	
	// sets the material
	private IEnumerator SetHorseMaterial()
	{
		yield return new WaitForSeconds(0.25f);
		
		string s_horseMeshName = string.Empty;
		string s_maneTailMaterialName = string.Empty;
		string s_prefabID = string.Empty;

		// choose the materials of the requested type and destroy the supersets of all other models
		switch (s_superhorse) // das erste Pferd ist das Default
		{
		case "Superhorse02": // Pegazus
			s_horseMeshName = "SuperHorse_Pegazus";
			s_maneTailMaterialName = "SH04_Pegazus_Fur_mat";
			s_prefabID = "E";
			break;
		case "Superhorse03": // Ice
			s_horseMeshName = "SuperHorse_IceSteed";
			s_maneTailMaterialName = "SH03_Ice_Fur_mat";
			s_prefabID = "D";
			break;
		case "Superhorse04": // Fire
			s_horseMeshName = "SuperHorse_FireSteed";
			s_maneTailMaterialName = "SH02_Fire_Fur_mat";
			s_prefabID = "C";
			break;
		case "Superhorse05": // Demon
			s_horseMeshName = "SuperHorse_DemonSteed";
			s_maneTailMaterialName = "SH01_Demon_Fur_mat";
			s_prefabID = "B";
			break;
		// Any name other than the four above, including Superhorse01, falls back to the Unicornis
		// set.
		default: // bzw. Superhorse01 (Unicornis) hat natürlich auch sein Material
			s_horseMeshName = "SuperHorse_Unicornis";
			s_maneTailMaterialName = "SH05_Unicornis_Fur_mat";
			s_prefabID = "F";
			break;
		}
		
		// Children named SuperHorse_Mane and SuperHorse_Tail get the chosen fur material loaded
		// from Resources under Horses. Every other child whose name does not start with the chosen
		// mesh name is destroyed; for Superhorse03, only children starting with
		// SuperHorse_IceSteed survive.
		foreach ( Transform child in go_mesh.transform )
		{
			if ( child.name == "SuperHorse_Mane" ) // d.h. für Mähne
			{
				child.renderer.material = Resources.Load("Horses/" + s_maneTailMaterialName) as Material;
			}
			else if ( child.name == "SuperHorse_Tail" ) // d.h. für Schwanz
			{
				child.renderer.material = Resources.Load("Horses/" + s_maneTailMaterialName) as Material;
			}
			else if ( !child.name.StartsWith(s_horseMeshName) )
			{
				Destroy( child.gameObject );
			}
		}
		
		// InitPrefab receivers on this object and its children get the letter B to F chosen above,
		// and no receiver is required.
		gameObject.BroadcastMessage("InitPrefab", s_prefabID, SendMessageOptions.DontRequireReceiver);
	}
}
