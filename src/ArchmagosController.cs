/*
 * Drives a healer creature that sends a set number of skulls to heal damaged allies in range.
 * SetCreature parses the comma-separated extraData and sizes the per-skull arrays. Each logic
 * step, performLogicStep ticks every skull's travel countdown, heals targets whose skull has
 * arrived and recalls skulls from dead or full targets. Every fifth step, if a skull is idle,
 * UpdateSkullTargets hands out random candidates. OnDied and OnDestroy release all held targets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ArchmagosController : CreatureController
{
	private SkullController skullController;
	private int numSkulls;
	int healRange = 10;
	int skullSpeed = 1;
	/// <summary>
	/// Per-skull slot state: a target with a count above zero is travelling, a target with zero is
	/// healing, no target with a count above zero is returning, and neither is idle.
	/// </summary>
	private MapObject[] skullTargets;
	private int[] skullStepsUntilArrival;
	private string targetType;

	/// <summary>
	/// Scratch buffers shared by every instance; UpdateSkullTargets clears both before and after
	/// each search.
	/// </summary>
	protected static List<MapObject> validMapObjects = new List<MapObject>();
	protected static HashSet<MapObject> uniqueMapObjects = new HashSet<MapObject>();

	long healAmount = 1000;
	private int currentHealUpdateStep;
	int HEAL_UPDATE_INTERVAL = 4;

	private long baseHealAmount;
	/// <summary>
	/// Share of the target's maximum health in hundredths of a percent, so 250 means 2.5%.
	/// </summary>
	private long healHundrethPercent;
	/// <summary>
	/// -1 means relic bonuses were never read; after that SynchRelics stores the RelicManager set
	/// version it last loaded from.
	/// </summary>
	private int _relicVersion = -1;
	private int _bonusHealingAmount;
	int BonusHealingAmount { get { SynchRelics(); return _bonusHealingAmount; } }


	public override void SetCreature(Creature creature, int teamId, string rallyZoneId, CreatureCompany company = null)
	{
		base.SetCreature(creature, teamId, rallyZoneId, company);
		skullController = this.gameObject.AddComponent<SkullController>();
		skullController.SetTroopData(creature.Definition);

		// extraData is read by position: skull count, heal range, skull speed, flat heal,
		// hundredths-of-percent heal, and an optional target tag, as in "3,10,32,500,250".
		if (!string.IsNullOrEmpty ( creature.Definition.extraData ) )
		{
			string[] splitData = creature.Definition.extraData.Split(',');
			if (!int.TryParse(splitData[0], out numSkulls))
			{
				Debug.LogError ( "could not parse the number of skulls on the archmagos!  expected an int, but got: ("  + creature.Definition.extraData + ")");
				return;
			}
			if (!int.TryParse(splitData[1], out healRange))
			{
				Debug.LogError ( "could not parse the heal range on the archmagos!  expected an int, but got: ("  + creature.Definition.extraData + ")");
			}
			if (!int.TryParse(splitData[2], out skullSpeed))
			{
				Debug.LogError ( "could not parse skull speed on the archmagos!  expected an int, but got: ("  + creature.Definition.extraData + ")");
			}

			baseHealAmount = 0;
			if (!long.TryParse(splitData[3], out baseHealAmount))
			{
				Debug.LogError("could not parse heal amount on the archmagos!  expected an int, but got: (" + creature.Definition.extraData + ")");
			}

			healHundrethPercent = 0;
			if (!long.TryParse(splitData[4], out healHundrethPercent))
			{
				Debug.LogError("could not parse heal tenth percent on the archmagos!  expected an int, but got: (" + creature.Definition.extraData + ")");
			}

			targetType = null;
			if (splitData.Length > 5)
			{
				targetType = splitData[5];
			}
			// Speed is kept in sixteenths, so 32 is passed to skullController as 2.0.
			skullController.SetSkullSpeed(skullSpeed/16.0f);
			skullTargets = new MapObject[numSkulls];
			skullStepsUntilArrival = new int[numSkulls];

		}
		else
		{
			UnityEngine.Debug.LogError("had no extra data defined for archmagos, but we need it");
		}

		ParticleManager.Instance.loadParticleSystem("FX_heal_effect");
	}

	public override void performLogicStep()
	{
		base.performLogicStep();
		if (IsDead == true) return;
		currentHealUpdateStep++;
		bool anyAvailableTargets = false;
		for (int i = 0; i < numSkulls; i++)
		{
			// Every slot's countdown ticks before its state is checked, so a skull with one step
			// left heals, or becomes idle, in this same step.
			if (skullStepsUntilArrival[i] > 0)
			{
				skullStepsUntilArrival[i]--;
			}
			if (skullTargets[i] != null)
			{
				// The target is dead or full, so the skull returns. It stays busy for the trip:
				// max(1, round(dist*4*16 / skullSpeed)), the speed being in sixteenths. For example,
				// dist 10 and speed 32 give 640/32 = 20 steps.
				if (skullTargets[i].DamageReceiver.IsDead || skullTargets[i].DamageReceiver.IsAtMaxHealth())
				{
					skullController.Return(i);
					int dist = Mathi.SquareRoot ( MyMapObject.SquaredDistanceToTarget(skullTargets[i]) );

					int steps = Mathi.Max ( 1, Mathi.divRound(dist * 4 * 16, skullSpeed) );
					skullStepsUntilArrival[i] = steps;
					SkullController.RemoveSkullTarget(skullTargets[i]);
					skullTargets[i] = null;
				}
				else if (skullStepsUntilArrival[i] == 0)
				{
					// Flat heal plus the max-health share, scaled by the relic bonus percent: base
					// 500, 250 hundredths and MaxHealth 8000 give 500 + 200 = 700, and a bonus of
					// 20 gives 700 * 120 / 100 = 840. This repeats every step the skull stays
					// attached.
					healAmount = baseHealAmount + healHundrethPercent * skullTargets[i].DamageReceiver.MaxHealth / 10000;
					healAmount = (healAmount * (100 + BonusHealingAmount)) / 100;
					skullTargets[i].DamageReceiver.TakeHealing(healAmount);
					
					if (skullTargets[i].ProjectileTarget != null)
					{
						ParticleManager.Instance.playParticleSystem("FX_heal_effect", skullTargets[i].ProjectileTarget.MyTransform.position, Vector3.zero);
					}
					else
					{
						Debug.LogError ( "archmagos target of: " + skullTargets[i].name + " is missing a projectile target script!");
					}
				}
			}
			else if (skullStepsUntilArrival[i] == 0)
			{
				anyAvailableTargets = true;
			}
		}


		// The counter passes HEAL_UPDATE_INTERVAL on every fifth step and is reset even when no
		// skull is idle, so searches run at most once per five steps.
		if (currentHealUpdateStep > HEAL_UPDATE_INTERVAL)
		{
			currentHealUpdateStep = 0;
			if (anyAvailableTargets)
			{
				UpdateSkullTargets ( Position, healRange );
			}
		}

	}

	void SynchRelics()
	{
		// The first read loads bonuses and marks version 0 even without a RelicManager; later
		// reads reload only when RelicManager reports a different set version.
		if (_relicVersion == -1)
		{
			GrabRelicStats();
			_relicVersion = 0;
		}
		
		if (RelicManager.Instance == null)
			return;
		if (RelicManager.Instance.RelicSetVersion == _relicVersion)
			return;
		GrabRelicStats();
		_relicVersion = RelicManager.Instance.RelicSetVersion;
	}

	private void GrabRelicStats()
	{
		_bonusHealingAmount =
			RelicManager.GetTotalBonuses(0, definition.type, definition.tags, myGroup.slot,
				RelicImplementationType.specific_troop_healing, RelicImplementationType.NONE, TeamID);
	}
		
	protected override void OnDied()
	{
		base.OnDied();
		// Slots are nulled after removal, so the later call from OnDestroy removes nothing twice.
		cleanupSkullTargets();
		skullController.OnDeath();
	}

	private void cleanupSkullTargets()
	{
		for (int i = 0; i < numSkulls; i++)
		{
			if (skullTargets[i] != null)
			{
				SkullController.RemoveSkullTarget(skullTargets[i]);
				skullTargets[i] = null;
			}
		}
	}

	void OnDestroy()
	{
		cleanupSkullTargets();
	}


	protected void UpdateSkullTargets(IntVector2 myPos, int range = 10000)
	{
		validMapObjects.Clear();

		int squaredRange = range * range;
		// Range 10 gives (10 >> 3) + 1 = 2, so rings 0 and 1 around the coarse position are
		// scanned, capped by MapHelper.MaxRange().
		int numSquaresToCheck = (range >> 3) + 1;	// divide by the TOP_TREE_DIM (8) + 1, since we don't need to check the whole map
		numSquaresToCheck = Mathi.Min(numSquaresToCheck, MapHelper.MaxRange() );
		uniqueMapObjects.Clear();
		for (int quadrantCenterDist = 0; quadrantCenterDist < numSquaresToCheck; quadrantCenterDist++)
		{
			IntVector2[] points = MapHelper.GetPointsAtRange(quadrantCenterDist);
			for (int i = 0; i < points.Length; i++)
			{
				offsetPosition = points[i] + CoarsePosition;
				if (!Map.Instance.IsInMapCoarseBounds(offsetPosition.x, offsetPosition.y))
				{
					continue;
				}

				var objects = Map.Instance.GetMapObjectsByCoarsePosition(offsetPosition, TeamID);
				for (var node = objects.First; node != null; node = node.Next)
				{
					// only consider objects with the wanted target tag
					if (!string.IsNullOrEmpty(targetType) && !node.Value.HasTag(targetType))
						continue;

					// The set stops an object met in more than one coarse cell from being examined
					// twice; it is marked seen before the range test.
					if (uniqueMapObjects.Contains(node.Value))
					{
						continue;
					}

					uniqueMapObjects.Add(node.Value);

					int dist = MyMapObject.SquaredDistanceToTarget(node.Value);
					if (dist > squaredRange) continue;

					// don't add stuff that's already got a skull, or we already have a skull target for
					if (node.Value.DamageReceiver != null && !node.Value.DamageReceiver.IsDead &&
						!node.Value.DamageReceiver.IsAtMaxHealth() && node.Value != MyMapObject && !SkullController.IsTargettedByASkull(node.Value))
					{
						// make sure I don't already have a skull target for this object
						bool alreadyHasOne = false;
						for (int j = 0; j < numSkulls; j++)
						{
							if (skullTargets[j] == node.Value)
							{
								alreadyHasOne = true;
								break;
							}
						}

						if (!alreadyHasOne)
						{
							validMapObjects.Add(node.Value);
						}
					}
				}
			}
		}

		for (int i = 0; i < numSkulls; i++)
		{
			// Only idle slots are filled, and each pick leaves the candidate list, so two skulls
			// of this Archmagos never take the same target in one pass.
			if (skullTargets[i] == null && validMapObjects.Count > 0 && skullStepsUntilArrival[i] == 0)
			{
				int randIndex = Mathi.RandomNumber(0, validMapObjects.Count);
				MapObject target = validMapObjects[randIndex];
				skullTargets[i] = target;
				// AddSkullTarget here is paired with RemoveSkullTarget on return, death or
				// destroy.
				SkullController.AddSkullTarget(target);
				skullController.MoveToTarget(i, target.DamageReceiver.HealthbarMount);
	
				int dist = Mathi.SquareRoot ( MyMapObject.SquaredDistanceToTarget(skullTargets[i]) );

				// Outbound travel uses the same formula as the return trip; healing starts when
				// this count reaches zero.
				int steps = Mathi.Max ( 1, Mathi.divRound(dist * 4 * 16, skullSpeed) );
				skullStepsUntilArrival[i] = steps;
				
				validMapObjects.RemoveAt(randIndex);
			}
		}

		validMapObjects.Clear();
		uniqueMapObjects.Clear();

	}

}
