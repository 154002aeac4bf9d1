/*
 * Loads newline-separated word lists from text assets at Start and uses them to roll random
 * injuries in fights. getDamage runs once per hit. It picks a body part by the person's gender and
 * a damage phrase, and logs a sentence through EventHandler. It then hands the pair to
 * injuryAssessment for another person or to injuryAssessmentPlayer for the player. Both assessors
 * match substrings of the part and the phrase to lower stats, set infertility or paralysis, or
 * record a cause of death, and a victim's death leads to the player's arrest through
 * PrisonHandler.
 */
using UnityEngine;
using System;

public class DamageHandler : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, before any Start has filled the word lists below.
	/// </summary>
	public static DamageHandler instance;

	//loaders
	public TextAsset _maleBodyParts;
	/// <summary>
	/// Each TextAsset with a leading underscore is the source for the string array declared right
	/// after it.
	/// </summary>
	public string[] maleBodyParts;
	public TextAsset _femaleBodyParts;
	public string[] femaleBodyParts;
	public TextAsset _organs;
	public string[] organs;
	public TextAsset _damageTypes;
	public string[] damageTypes;
	public TextAsset _damageTypesAgainstPlayer;
	public string[] damageTypesAgainstPlayer;
	public TextAsset _damageTypesArtist;
	public string[] damageTypesArtist;
	public TextAsset _meleeWeapons;
	public string[] meleeWeapons;
	public TextAsset _rangedWeapons;
	public string[] rangedWeapons;

	//refs
	public You player;

	void Awake(){

		instance = this;

	}

	/// <summary>
	/// getDamage and GetRandomWeapon index these arrays, so they rely on Start having run first.
	/// </summary>
	public void Start(){

		LoadMaleBodyParts();

		LoadFemaleBodyParts();

		LoadOrgans();

		LoadDamageTypes();

		LoadDamageTypesArtist();

		LoadDamageTypesAgainstPlayer();

		LoadWeapons();

	}

	/// <summary>
	/// Splitting on '\n' gives one entry per line, and a trailing newline adds a final empty entry.
	/// A '\r' from Windows line endings stays at the end of each entry. With no asset assigned, the
	/// array keeps the value it already had.
	/// </summary>
	public void LoadMaleBodyParts(){

		if(_maleBodyParts != null){

			maleBodyParts = _maleBodyParts.text.Split ('\n');

		}

		Array.Resize(ref maleBodyParts, maleBodyParts.Length);

	}

	public void LoadFemaleBodyParts(){

		if(_femaleBodyParts != null){

			femaleBodyParts = _femaleBodyParts.text.Split ('\n');

		}

		Array.Resize(ref femaleBodyParts, femaleBodyParts.Length);

	}

	public void LoadOrgans(){

		if(_organs != null){

			organs = _organs.text.Split ('\n');

		}

		Array.Resize(ref organs, organs.Length);

	}

	public void LoadDamageTypes(){

		if(_damageTypes != null){

			damageTypes = _damageTypes.text.Split ('\n');

		}

		Array.Resize(ref damageTypes, damageTypes.Length);

	}

	public void LoadDamageTypesAgainstPlayer(){

		if(_damageTypesAgainstPlayer != null){

			damageTypesAgainstPlayer = _damageTypesAgainstPlayer.text.Split ('\n');

		}

		Array.Resize(ref damageTypesAgainstPlayer, damageTypesAgainstPlayer.Length);

	}

	public void LoadDamageTypesArtist(){

		if(_damageTypesArtist != null){

			damageTypesArtist = _damageTypesArtist.text.Split ('\n');

		}

		Array.Resize(ref damageTypesArtist, damageTypesArtist.Length);

	}

	public void LoadWeapons(){

		if(_meleeWeapons != null){

			meleeWeapons = _meleeWeapons.text.Split ('\n');

		}

		Array.Resize(ref meleeWeapons, meleeWeapons.Length);

		if(_rangedWeapons != null){

			rangedWeapons = _rangedWeapons.text.Split ('\n');

		}

		Array.Resize(ref rangedWeapons, rangedWeapons.Length);

	}

	/// <summary>
	/// Applies limbAmount random hits. "BeAssaulted" hurts the player and "AssaultThem" hurts
	/// person, while any other attackType only rolls a part and a phrase. situation ends every
	/// cause of death, e.g. "a broken neck from a " + situation. selfDefense picks manslaughter
	/// over murder if the victim dies.
	/// </summary>
	public void getDamage(Person person, int limbAmount, string attackType, string situation, bool selfDefense = false){

		// Kept across iterations. If gender is neither "Male" nor "Female", the part from the
		// previous hit is reused, or the empty string on the first hit.
		string bodyPart = string.Empty;

		for (int i = 0; i < limbAmount; i++){

			if(person.gender == "Male"){

				int bodyPartNum = UnityEngine.Random.Range(0, maleBodyParts.Length);

				bodyPart = maleBodyParts[bodyPartNum];

			}

			if(person.gender == "Female"){

				int bodyPartNum = UnityEngine.Random.Range(0, femaleBodyParts.Length);

				bodyPart = femaleBodyParts[bodyPartNum];

			}

			// One index serves both phrase lists, so damageTypesAgainstPlayer needs at least as
			// many lines as damageTypes, and the two lists pair up by line position.
			int damageTypeNum = UnityEngine.Random.Range(0, damageTypes.Length);

			if (attackType == "BeAssaulted"){

				string damageType = damageTypesAgainstPlayer[damageTypeNum];

				EventHandler.instance.GenericEvent("My " + bodyPart + " was " + damageType + ".", true);

				injuryAssessmentPlayer (bodyPart, damageType, attackType, situation); 

			} else if (attackType == "AssaultThem"){

				string damageType = damageTypes[damageTypeNum];

				EventHandler.instance.GenericEvent("I " + damageType + " their " + bodyPart + ".", true);

				injuryAssessment (person, bodyPart, damageType, attackType, situation, selfDefense); //victim

				// This breaks for any infertile victim, whether this hit or an earlier one set the
				// flag, so an already infertile victim takes only one hit.
				if (person.infertile){

					break;

				}

			}

			// Only the attack-them branch lowers person.health. For BeAssaulted, this reads the
			// person passed in, not the player. Someone a hit already killed is not killed again.
			if (person.health <= 0 && person.alive){

				// A victim whose health ran out in the generic branch of injuryAssessment dies
				// here, because that branch arrests the player but leaves alive true.
				person.death(person, "injuries from a " + situation);

				break;

			}

			// Covers deaths recorded inside injuryAssessment, which has already called death
			// itself.
			if(!person.alive){

				break;

			}

		}

	}

	/// <summary>
	/// Returns a random line from the melee or ranged list. The type match is exact and
	/// case-sensitive, and any other type returns an empty string.
	/// </summary>
	public string GetRandomWeapon(string type){

		string weapon = string.Empty;

		if(type == "melee"){

			weapon = meleeWeapons[UnityEngine.Random.Range(0, meleeWeapons.Length)];

		} else if(type == "ranged"){

			weapon = rangedWeapons[UnityEngine.Random.Range(0, rangedWeapons.Length)];

		}

		return weapon;

	}

	/// <summary>
	/// Applies one hit to a non-player. The first part keyword that matches wins, so the branch
	/// order matters: a part containing both "face" and "head" takes the face branch. Keywords are
	/// substrings, so "sever" matches "severed". The fatal branches only set alive to false and
	/// fill deathByWhat, and death and the arrest run after the chain.
	/// </summary>
	public void injuryAssessment(Person person, string bodyPart, string damageType, string attackType, string situation, bool selfDefense){

		// Unity's integer Random.Range excludes its maximum. Head and neck hits take 1–4, lung and
		// torso 1–2, skull 3–7, and small hits 0–1, so a small hit can do no damage at all.
		int headDamageNum = UnityEngine.Random.Range(1, 5);

		int neckDamageNum = UnityEngine.Random.Range(1, 5);

		int lungDamageNum = UnityEngine.Random.Range(1, 3);

		int skullDamageNum = UnityEngine.Random.Range(3, 8);

		int littleDamageNum = UnityEngine.Random.Range(0, 2);

		// Holds the cause text for death cases, passed to death once the hit is assessed.
		string deathByWhat = string.Empty;

		// A person who is already dead takes no stat change but still reaches the arrest checks
		// below.
		if(person.alive){

			// Unlike every branch below except face, spine and jugular, a brain hit lowers no
			// stat; only a matching phrase has an effect.
			if(bodyPart.Contains("brain")){

				if(damageType.Contains("burst") || damageType.Contains("crushed") || damageType.Contains("detached") || damageType.Contains("impale") || damageType.Contains("invert") || damageType.Contains("perforated") || damageType.Contains("popped") || damageType.Contains("punctured") || damageType.Contains("ripped") || damageType.Contains("severed") || damageType.Contains("shattered") || damageType.Contains("split") || damageType.Contains("squashed")){

					deathByWhat = "traumatic brain injury from a " + situation;

					person.alive = false;

				}

			} else if(bodyPart.Contains("face")){

				person.appearance -= littleDamageNum;

			} else if(bodyPart.Contains("head")){

				person.health -= headDamageNum;

				if(damageType.Contains("detached") || damageType.Contains("ripped") || damageType.Contains("sever")){

					deathByWhat = "decapitation from a " + situation;

					person.alive = false;

				} else if(damageType.Contains("crushed") || damageType.Contains("impaled") || damageType.Contains("popped") || damageType.Contains("shattered") || damageType.Contains("squashed") || damageType.Contains("split")){

					deathByWhat = "a smashed head from a " + situation;

					person.alive = false;

				}

			} else if(bodyPart.Contains("lung")){

				person.health -= lungDamageNum;

				if(damageType.Contains("punctured")){

					deathByWhat = "a punctured lung from a " + situation;

					person.alive = false;

				}

			} else if(bodyPart.Contains("neck")){

				person.health -= neckDamageNum;

				if(damageType.Contains("broke") || damageType.Contains("sever") || damageType.Contains("snapped") || damageType.Contains("split")){

					deathByWhat = "a broken neck from a " + situation;

					person.alive = false;

				}

			} else if(bodyPart.Contains("skull")){

				person.health -= skullDamageNum;

				if(damageType.Contains("broke") || damageType.Contains("crushed") || damageType.Contains("impaled") || damageType.Contains("shattered")){

					deathByWhat = "a smashed skull from a " + situation;

					person.alive = false;

				}

				// Both skull checks run, so a phrase matching both replaces the smashed-skull
				// cause with decapitation.
				if(damageType.Contains("detached") || damageType.Contains("ripped") || damageType.Contains("sever")){

					deathByWhat = "decapitation from a " + situation;

					person.alive = false;

				}

			} else if(bodyPart.Contains("testicles") || bodyPart.Contains("ovaries")){

				// The early returns here and in the penis and spine branches skip the death and
				// arrest checks below. None of these branches changes alive.
				person.health -= littleDamageNum;

				if(damageType.Contains("cracked") || damageType.Contains("crushed") || damageType.Contains("impaled") || damageType.Contains("severed") || damageType.Contains("shattered") || damageType.Contains("smashed") || damageType.Contains("split")){

					person.infertile = true;

					EventHandler.instance.GenericEvent("\nThey have become infertile from their injuries.", false);

					return;

				}

			} else if(bodyPart.Contains("torso")){

				person.health -= lungDamageNum;

				if(damageType.Contains("perf") || damageType.Contains("impaled")){

					deathByWhat = "impalement from a " + situation;

					person.alive = false;

				}

			} else if(bodyPart.Contains("penis")){

				person.health -= littleDamageNum;

				if(damageType.Contains("broke") || damageType.Contains("detach") || damageType.Contains("snap")){

					person.infertile = true;

					EventHandler.instance.GenericEvent("\nThey have become infertile from their injuries.", false);

					return;

				}
			
			} else if (bodyPart.Contains("spine")){

				if (damageType.Contains("broken") || damageType.Contains("crushed") || damageType.Contains("fractured") || damageType.Contains("sever") || damageType.Contains("squashed")){

					person.BecomeParalysed(person);

					EventHandler.instance.GenericEvent("\nThey have become paralysed from their injuries.", false);

					return;

				}

			} else if (bodyPart.Contains("jugular")){

				if (damageType.Contains("broke") || damageType.Contains("cut") || damageType.Contains("detach") || damageType.Contains("impaled") || damageType.Contains("sever") || damageType.Contains("perf") || damageType.Contains("popped") || damageType.Contains("snap")){

					deathByWhat = "exsanguination from a " + situation;

					person.alive = false;

				}

			} else {

				// Only this branch checks health. At zero or below it arrests the player and
				// returns without calling death, leaving alive true. getDamage then sees health <=
				// 0 and calls death. E.g. health 1 minus a roll of 1 gives 0.
				person.health -= littleDamageNum;

				if (person.health <= 0){

					EventHandler.instance.GenericEvent("\nThe person I assaulted died from their injuries.", false);

					GameObject.Find ("Handlers").GetComponent<PrisonHandler>().Arrested (player, selfDefense ? "manslaughter" : "murder");

					return;

				}

			}

		}

		// An empty cause means no fatal branch matched on this call.
		if (deathByWhat != string.Empty){

			person.death(person, deathByWhat);

		}

		// The charge follows selfDefense: manslaughter when true, murder when false.
		if (!person.alive && attackType == "AssaultThem" && selfDefense == true){

			EventHandler.instance.GenericEvent("\nThe person I assaulted died from their injuries.", false);

			GameObject.Find ("Handlers").GetComponent<PrisonHandler>().Arrested (player, "manslaughter");

			return;

		}

		if (!person.alive && attackType == "AssaultThem" && selfDefense == false){

			EventHandler.instance.GenericEvent("\nThe person I assaulted died from their injuries.", false);

			GameObject.Find ("Handlers").GetComponent<PrisonHandler>().Arrested (player, "murder");

			return;

		}

	}

	/// <summary>
	/// Player counterpart of injuryAssessment, with the same part order, keywords and damage rolls.
	/// A brain hit here also lowers intelligence by 0–1. Fatal branches call death at once, and the
	/// infertility and paralysis branches do not return early. Lowered health alone never kills the
	/// player inside this method.
	/// </summary>
	public void injuryAssessmentPlayer(string bodyPart, string damageType, string attackType, string situation){

		int headDamageNum = UnityEngine.Random.Range(1, 5);

		int neckDamageNum = UnityEngine.Random.Range(1, 5);

		int lungDamageNum = UnityEngine.Random.Range(1, 3);

		int skullDamageNum = UnityEngine.Random.Range(3, 8);

		int littleDamageNum = UnityEngine.Random.Range(0, 2);

		string deathByWhat = string.Empty;

		if(player.alive){

			if(bodyPart.Contains("brain")){

				player.intelligence -= littleDamageNum;

				if(damageType.Contains("burst") || damageType.Contains("crushed") || damageType.Contains("detached") || damageType.Contains("impale") || damageType.Contains("invert") || damageType.Contains("perforated") || damageType.Contains("popped") || damageType.Contains("punctured") || damageType.Contains("ripped") || damageType.Contains("severed") || damageType.Contains("shattered") || damageType.Contains("split") || damageType.Contains("squashed")){

					deathByWhat = "traumatic brain injury from a " + situation; 

					player.death(player, deathByWhat);

				}

			} else if(bodyPart.Contains("face")){

				player.appearance -= littleDamageNum;

			} else if(bodyPart.Contains("head")){

				player.health -= headDamageNum;

				if(damageType.Contains("detached") || damageType.Contains("ripped") || damageType.Contains("sever")){

					deathByWhat = "decapitation from a " + situation; 

					player.death(player, deathByWhat);

				} else if(damageType.Contains("crushed") || damageType.Contains("impaled") || damageType.Contains("popped") || damageType.Contains("shattered") || damageType.Contains("squashed") || damageType.Contains("split")){

					deathByWhat = "a smashed head from a " + situation; 

					player.death(player, deathByWhat);

				}

			} else if(bodyPart.Contains("lung")){

				player.health -= lungDamageNum;

				if(damageType.Contains("punctured")){

					deathByWhat = "a punctured lung from a " + situation; 

					player.death(player, deathByWhat);

				}

			} else if(bodyPart.Contains("neck")){

				player.health -= neckDamageNum;

				if(damageType.Contains("broke") || damageType.Contains("sever") || damageType.Contains("snapped") || damageType.Contains("split")){

					deathByWhat = "a broken neck from a " + situation; 

					player.death(player, deathByWhat);

				}

			} else if(bodyPart.Contains("skull")){

				player.health -= skullDamageNum;

				if(damageType.Contains("broke") || damageType.Contains("crushed") || damageType.Contains("impaled") || damageType.Contains("shattered")){

					deathByWhat = "a smashed skull from a " + situation; 

					player.death(player, deathByWhat);

				}

				if(damageType.Contains("detached") || damageType.Contains("ripped") || damageType.Contains("sever")){

					deathByWhat = "decapitation from a " + situation; 

					player.death(player, deathByWhat);

				}

			} else if(bodyPart.Contains("testicles") || bodyPart.Contains("ovaries")){

				player.health -= littleDamageNum;

				if(damageType.Contains("cracked") || damageType.Contains("crushed") || damageType.Contains("impaled") || damageType.Contains("severed") || damageType.Contains("shattered") || damageType.Contains("smashed") || damageType.Contains("split")){

					player.infertile = true;

					EventHandler.instance.GenericEvent("\nI have become infertile from my injuries.", false);

				}

			} else if(bodyPart.Contains("torso")){

				player.health -= lungDamageNum;

				if(damageType.Contains("perf") || damageType.Contains("impaled")){

					deathByWhat = "impalement from a " + situation; 

					player.death(player, deathByWhat);

				}

			} else if(bodyPart.Contains("penis")){

				player.health -= littleDamageNum;

				if(damageType.Contains("broke") || damageType.Contains("detach") || damageType.Contains("snap")){

					player.infertile = true;

					EventHandler.instance.GenericEvent("\nI have become infertile from my injuries.", false);

				}

			} else if (bodyPart.Contains("spine")){

				if (damageType.Contains("broken") || damageType.Contains("crushed") || damageType.Contains("fractured") || damageType.Contains("sever") || damageType.Contains("squashed")){

					player.BecomeParalysed(player);

					EventHandler.instance.GenericEvent("\nI have become paralysed from my injuries.", false);

				}

			} else if (bodyPart.Contains("jugular")){

				if (damageType.Contains("broke") || damageType.Contains("cut") || damageType.Contains("detach") || damageType.Contains("impaled") || damageType.Contains("sever") || damageType.Contains("perf") || damageType.Contains("popped") || damageType.Contains("snap")){

					deathByWhat = "exsanguination from a " + situation; 

					player.death(player, deathByWhat);

				}

			} else {

				player.health -= littleDamageNum;

			}

		}

		// getDamage calls this only with "BeAssaulted". deathByWhat holds the last cause set on
		// this call and stays empty when no fatal branch matched.
		if(!player.alive && attackType == "BeAssaulted"){

			player.death(player, deathByWhat);

		}

	}

}
